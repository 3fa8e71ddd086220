/*
 * A wizard step that asks whether to create an auto-transfer instruction. It replaces the default
 * commands with three buttons whose results are true, false and null.
 */
namespace Torvitro.HMS.Desktop.BookingModule.Booking.WizardSteps {
	using Torvitro.HMS.Entities.Shared;
	using Quirco.Common.Mvvm.Commands;
	using Quirco.Common.Mvvm.Confirmations;
	using Quirco.SimpleLocalizer;

	public class AddAutoTransferInstructionStepViewModel : NotificationsWizardStepViewModel {
		private readonly ISkipAutoTransferCreation _booking;

		public AddAutoTransferInstructionStepViewModel(ISkipAutoTransferCreation booking) {
			MainCommands.Clear();
			WithButton("Create instruction".Loc(), true, CommandKind.Ok, isDefault: true);
			WithButton("Don't create".Loc(), false, CommandKind.Cancel);
			WithButton("Cancel".Loc(), null, CommandKind.Close, isCancel: true);

			_booking = booking;
		}

		protected override void CmdCloseDialogExecute(bool? result) {
			// Only "Don't create" (false) sets the skip flag. For example, false gives skip = true
			// and the dialog closes with true, while Cancel (null) gives skip = false and closes
			// with false.
			_booking.SkipAutoTransferCreation = result == false;
			base.CmdCloseDialogExecute(result != null);
		}
	}
}
