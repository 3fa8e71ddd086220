/*
 * A wizard step for a group booking's wait list. It only holds the group booking view model and
 * exposes it read-only to the view.
 */
namespace Torvitro.HMS.Desktop.BookingModule.Booking.WizardSteps {
	using Torvitro.HMS.Desktop.BookingModule.Groups.Booking;
	using Quirco.Common.Mvvm.ViewModels;

	public class WaitListWizardStepGroupBookingViewModel : ViewModel {
		#region Fields

		private readonly GroupBookingViewModel _groupBooking;

		#endregion

		#region Constructors (1)

		public WaitListWizardStepGroupBookingViewModel(GroupBookingViewModel groupBooking) {
			_groupBooking = groupBooking;
		}

		#endregion

		#region Properties (1)

		public GroupBookingViewModel GroupBooking {
			get { return _groupBooking; }
		}

		#endregion
	}
}
