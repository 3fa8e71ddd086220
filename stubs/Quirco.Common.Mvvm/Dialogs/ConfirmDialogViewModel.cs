// Stand-in for the Quirco MVVM framework: yes/no question dialog.
using System;
using Quirco.Common.Mvvm.Commands;

namespace Quirco.Common.Mvvm.Dialogs
{
    public class ConfirmDialogViewModel : BaseModalDialogViewModel<bool?>
    {
        private readonly Action<ConfirmDialogViewModel> _onConfirm;

        public ConfirmDialogViewModel(string title, string message, string btnOkText, string btnCancelText, Action<ConfirmDialogViewModel> onConfirm = null)
            : base(title)
        {
            Message = message;
            _onConfirm = onConfirm;
            WithButton(btnOkText, true, CommandKind.Primary, false, true);
            WithButton(btnCancelText, false, CommandKind.Cancel, true);
        }

        /// <summary>
        /// The confirm action runs before the dialog closes with a positive answer.
        /// </summary>
        protected override void CmdCloseDialogExecute(bool? result)
        {
            if (result == true)
                OnBeforeConfirm();
            base.CmdCloseDialogExecute(result);
        }

        protected virtual void OnBeforeConfirm()
        {
            _onConfirm?.Invoke(this);
        }
    }
}
