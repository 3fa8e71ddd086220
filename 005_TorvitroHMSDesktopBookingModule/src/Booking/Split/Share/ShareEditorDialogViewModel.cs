using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Split.Share
{
    /// <summary>
    /// The share editor in a modal dialog; true applies the shares edited.
    /// </summary>
    public sealed class ShareEditorDialogViewModel : BaseModalDialogViewModel<bool?>
    {
        public ShareEditorDialogViewModel(ShareEditorViewModel editor)
            : base("Payment shares".Loc())
        {
            Editor = editor;
            WithButton("Apply".Loc(), true, CommandKind.Apply, false, true);
            WithButton("CmdCancel".Loc(), false, CommandKind.Cancel, true);
        }

        public ShareEditorViewModel Editor { get; }
    }
}
