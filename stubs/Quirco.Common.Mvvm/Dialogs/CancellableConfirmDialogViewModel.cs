// Stand-in for the Quirco MVVM framework: yes/no/cancel question dialog.
using Quirco.Common.Mvvm.Commands;

namespace Quirco.Common.Mvvm.Dialogs
{
    public class CancellableConfirmDialogViewModel : BaseModalDialogViewModel<CancellableConfirmResult>
    {
        public CancellableConfirmDialogViewModel(string title, string message, string btnYesText, string btnNoText, string btnCancelText)
            : base(title)
        {
            Message = message;
            WithButton(btnYesText, CancellableConfirmResult.Yes, CommandKind.Primary, false, true);
            WithButton(btnNoText, CancellableConfirmResult.No, CommandKind.Secondary);
            WithButton(btnCancelText, CancellableConfirmResult.Cancel, CommandKind.Cancel, true);
        }
    }
}
