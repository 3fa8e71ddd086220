/*
 * A wizard step that asks whether to change an existing auto-transfer instruction. Its buttons map
 * to true (change), false (don't change) and null (cancel).
 */
namespace Torvitro.HMS.Desktop.BookingModule.Booking.WizardSteps {
	using Torvitro.HMS.Entities.Shared;
	using Quirco.Common.Mvvm.Commands;
	using Quirco.Common.Mvvm.Confirmations;
	using Quirco.SimpleLocalizer;

	internal class ChangeAutoTransferInstructionStepViewModel : NotificationsWizardStepViewModel {
		private readonly ISkipAutoTransferCreation _booking;

		public ChangeAutoTransferInstructionStepViewModel(ISkipAutoTransferCreation booking) {
			MainCommands.Clear();
			WithButton("Change instruction".Loc(), true, CommandKind.Ok, isDefault: true);
			WithButton("Don't change".Loc(), false, CommandKind.Cancel);
			WithButton("Cancel".Loc(), null, CommandKind.Close, isCancel: true);

			_booking = booking;
		}

		protected override void CmdCloseDialogExecute(bool? result) {
			// Answering "Don't change" sets the skip flag and "Change" clears it. Both close the
			// step with true, while Cancel passes false to the base and also leaves the flag
			// cleared.
			_booking.SkipAutoTransferCreation = result == false;
			base.CmdCloseDialogExecute(result != null);
		}
	}
}
