// Stand-in for the DevExpress WPF ButtonEdit (commercial control): an editor with buttons; the
// default one raises DefaultButtonClick.
using System.Collections.ObjectModel;
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public class ButtonEdit : BaseEdit
    {
        public ButtonEdit()
        {
            Buttons = new ObservableCollection<ButtonInfo>();
        }

        public event RoutedEventHandler DefaultButtonClick;

        public ObservableCollection<ButtonInfo> Buttons { get; }
    }
}
