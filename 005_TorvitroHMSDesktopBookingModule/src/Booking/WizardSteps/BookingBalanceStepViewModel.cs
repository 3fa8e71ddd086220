/*
 * A wizard step that scrolls the booking view to its folio anchor. Its navigation override only
 * calls the base implementation.
 */
namespace Torvitro.HMS.Desktop.BookingModule.Booking.WizardSteps {
	using Torvitro.HMS.BL.Contracts.Booking;
	using Torvitro.HMS.Desktop.Infrastructure;

	public class BookingBalanceStepViewModel : NavigateToAnchorStep<BookingModel> {
		private readonly BookingViewModel _viewModel;

		public BookingBalanceStepViewModel(BookingViewModel viewModel) : base(viewModel, BookingLink.AnchorFolio) {
			_viewModel = viewModel;
		}

		protected override void PerformNavigation() {
			base.PerformNavigation();
		}
	}
}
