// Stand-in for the DevExpress WPF ButtonEdit (commercial control): an editor with buttons; the
// default one raises DefaultButtonClick.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DevExpress.Xpf.Editors
{
    public class ButtonEdit : BaseEdit
    {
        public ButtonEdit()
        {
            Buttons = new ObservableCollection<ButtonInfo>();
            // Plain look: the default button alone, raising DefaultButtonClick.
            var button = new FrameworkElementFactory(typeof(Button));
            button.SetValue(ContentControl.ContentProperty, "...");
            Template = new ControlTemplate(typeof(ButtonEdit)) { VisualTree = button };
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((sender, e) => DefaultButtonClick?.Invoke(this, e)));
        }

        public event RoutedEventHandler DefaultButtonClick;

        public ObservableCollection<ButtonInfo> Buttons { get; }
    }
}
