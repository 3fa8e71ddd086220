/*
 * A wizard step for picking a cancellation reason. It reads and writes the reason id directly on
 * the cancelable entity, and exposes the dictionary registry to the view.
 */
namespace Torvitro.HMS.Desktop.BookingModule.Booking.WizardSteps
{
	using Torvitro.HMS.Entities.Shared;
	using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
	using Quirco.Common.Mvvm.ViewModels;

	internal class CancellationReasonStepViewModel : ViewModel
	{
		private ICancelableEntity _booking;

		public CancellationReasonStepViewModel(ICancelableEntity booking, DictionaryRegistry dictionaries)
		{
			_booking = booking;
			Dictionaries = dictionaries;
		}

		public DictionaryRegistry Dictionaries { get; }

		public long? CancellationReasonId
		{
			get
			{
				return _booking.CancellationReasonId;
			}
			set
			{
				// Skips the write and the notification when the value is unchanged. Null is a
				// valid value and clears the reason.
				if (_booking.CancellationReasonId == value)
				{
					return;
				}

				_booking.CancellationReasonId = value;
				OnPropertyChanged();
			}
		}
	}
}
