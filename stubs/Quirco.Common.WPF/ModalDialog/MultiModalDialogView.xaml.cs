// Stand-in for the Quirco modal dialog region view: shows whether dialogs of the dialog service
// are open.
using System.Windows.Controls;
using Quirco.Common.Mvvm.Dialogs;

namespace Quirco.Common.WPF.ModalDialog
{
    public partial class MultiModalDialogView : UserControl
    {
        public MultiModalDialogView(IModalDialogService dialogService)
        {
            InitializeComponent();
            DataContext = dialogService;
        }
    }
}
