using System.Windows.Controls;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.User
{
    /// <summary>
    /// Dialog for typing a user's new password; the result is true when it is applied.
    /// </summary>
    public class ChangePasswordDialogViewModel : BaseModalDialogViewModel<bool?>
    {
        public ChangePasswordDialogViewModel()
            : base("Change a password".Loc())
        {
            WithButton("Apply".Loc(), true, CommandKind.Default, false, true);
            WithButton("CmdCancel".Loc(), false, CommandKind.Cancel);
        }

        /// <summary>
        /// The box the password is typed in, shown by the dialog's view; the password is read from
        /// it rather than bound, so it is not kept in a plain property.
        /// </summary>
        public PasswordBox Password { get; } = new PasswordBox();
    }
}
