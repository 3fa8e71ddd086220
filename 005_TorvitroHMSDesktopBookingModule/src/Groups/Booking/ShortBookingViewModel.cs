/*
 * Lightweight view models over a reservation and its guests, exposing the id, the first guest's
 * name and the stay dates. The date range and the guest wrappers are built from the model on first
 * access and then cached. Later changes to the model's dates or guest collection are therefore not
 * picked up by these properties.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.Booking
{
	public sealed class ShortBookingViewModel : ViewModel<Reservation>
	{
		private readonly ViewModelContext _context;
		private DateRangeViewModel _dateRange;
		private List<ShortGuestViewModel> _guests;

		public ShortBookingViewModel(ViewModelContext context, Reservation model)
		{
			_context = context;
			UpdateModel(model);
		}

		public long Id
		{
			get
			{
				return Model.Id;
			}
			set
			{
				if (Model.Id == value)
					return;

				Model.Id = value;
				OnPropertyChanged(nameof(Id));
			}
		}
		public string GuestName
		{
			// First() throws when the reservation has no guests. Setting the name goes through
			// ShortGuestViewModel.Name, which raises Name on that guest and not GuestName here.
			get { return Guests.First().Name; }
			set
			{
				Guests.First().Name = value;
			}
		}

		public DateRangeViewModel DateRange
		{
			get
			{
				// The range is taken from the arrival and departure dates at first read, and null
				// is passed as the second constructor argument.
				return _dateRange ?? (_dateRange = new DateRangeViewModel(new DateRange(Model.ArrivalDate, Model.DepartureDate), null));
			}
		}

		public List<ShortGuestViewModel> Guests
		{
			get
			{
				return _guests ?? (_guests = new List<ShortGuestViewModel>(Model.ReservationGuests.Select(m => { return new ShortGuestViewModel(m); })));
			}
		}
	}

	public sealed class ShortGuestViewModel : ViewModel<ReservationGuest>
	{
		public ShortGuestViewModel(ReservationGuest model)
		{
			UpdateModel(model);
		}

		/// <summary>
		/// The full name is composed and split by the model's GetFullName/SetFullName. The setter
		/// skips the write and the notification when the composed name is unchanged.
		/// </summary>
		public string Name
		{
			get
			{
				return Model.GetFullName();
			}
			set
			{
				if (Model.GetFullName() == value)
					return;

				Model.SetFullName(value);
				OnPropertyChanged(nameof(Name));
			}
		}
	}
}
