/*
 * Filters the booking list to reservations arriving on one date. Date writes both arrival bounds,
 * and on the property's current date it clears the lower bound so earlier arrivals are also
 * included.
 */
using System;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities.Security;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;
using Torvitro.HMS.Desktop.Infrastructure.Security;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList
{
	public class ArrivalFilterViewModel : BookingFilterViewModel
	{
		public DateTime? Date
		{
			get { return ArrivalDateTo; }
			set
			{
				ArrivalDateFrom = ArrivalDateTo = value;
				// For example, with a current date of the 10th, setting Date to the 10th gives
				// From=null and To=10th, while setting it to the 12th gives From=To=12th.
				if (value == Context.CurrentProperty.CurrentDate) ArrivalDateFrom = null;
				OnPropertyChanged();
			}
		}

        private static readonly BookingFilter FilterDefaults = new BookingFilter
		{
			Statuses = new[] { ReservationStatus.Reservation }
		};


		public ArrivalFilterViewModel(ViewModelContext viewModelContext, IClientContext clientContext) : base(viewModelContext, clientContext,FilterDefaults)
		{
		}

	    public override void ResetFilter()
		{
			base.ResetFilter();
			// This is set after the base reset, so the filter ends on today's date.
			Date = ClientContext.CurrentProperty.CurrentDate;
		}

	}
}
