/*
 * A wizard step for a single booking's wait list. It holds the booking view model and exposes it
 * read-only.
 */
namespace Torvitro.HMS.Desktop.BookingModule.Booking.WizardSteps {
	using Quirco.Common.Mvvm.ViewModels;

	public class WaitListWizardStepViewModel : ViewModel {
		#region Fields

		private readonly BookingViewModel _booking;

		#endregion

		#region Constructors (1)

		public WaitListWizardStepViewModel(BookingViewModel booking) {
			_booking = booking;
		}

		public BookingViewModel Booking {
			get { return _booking; }
		}

		#endregion
	}
}
