/*
 * Filter for a departures list whose defaults select in-house and reservation statuses. Setting
 * DepartureDateFrom also copies the value into DepartureDateTo, so each assignment to the start
 * narrows the range to that one day. ResetFilter restores the base defaults and then sets the
 * start to the property's current date through that setter, giving a range of just that date.
 */
using System;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList {
    public class DepartureFilterViewModel : BookingFilterViewModel {
        public override DateTime? DepartureDateFrom {
            get { return base.DepartureDateFrom; }
            set {
                base.DepartureDateFrom = value;
                this.DepartureDateTo = value;
            }
        }

        private static readonly BookingFilter FilterDefaults = new BookingFilter {
            Statuses = new[] {
                ReservationStatus.InHouse,
                ReservationStatus.Reservation
            }
        };

        public DepartureFilterViewModel(ViewModelContext viewModelContext, IClientContext clientContext)
            : base(viewModelContext, clientContext, FilterDefaults) {
        }

        public override void ResetFilter() {
            base.ResetFilter();
            DepartureDateFrom = ClientContext.CurrentProperty.CurrentDate;
        }
    }
}
