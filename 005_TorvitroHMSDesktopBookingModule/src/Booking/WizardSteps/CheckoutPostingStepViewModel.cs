/*
 * A wizard step for choosing how charges are posted at checkout. The choice is written straight
 * onto the booking.
 */
namespace Torvitro.HMS.Desktop.BookingModule.Booking.WizardSteps
{
	using Torvitro.HMS.BL.Contracts.Booking;
	using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
	using Quirco.Common.Mvvm.ViewModels;

	public class CheckoutPostingStepViewModel : ViewModel
	{
		private readonly IHasCheckoutPostingMode _booking;

		public CheckoutPostingStepViewModel(IHasCheckoutPostingMode booking, DictionaryRegistry dictionaries)
		{
			_booking = booking;
			Dictionaries = dictionaries;
			// Defaults a missing mode to FinalSettlement while the step is being built, so the
			// view always opens with a selection. The setter can still assign null afterwards.
			if (_booking.CheckoutPostingMode == null)
			{
				_booking.CheckoutPostingMode = GuestCheckoutPostingMode.FinalSettlement;
			}
		}

		public DictionaryRegistry Dictionaries { get; }

		public GuestCheckoutPostingMode? CheckoutPostingMode
		{
			get
			{
				return _booking.CheckoutPostingMode;
			}
			set
			{
				if (_booking.CheckoutPostingMode == value)
				{
					return;
				}

				_booking.CheckoutPostingMode = value;
				OnPropertyChanged();
			}
		}
	}
}
