/*
 * Stay-info editor used for quota items. It passes 0 as the third base constructor argument and
 * starts active. It allows choosing a room count and leaving guests undefined, but not choosing
 * specific rooms. For long date ranges it switches availability to coarser intervals than the base
 * class would pick.
 */
using System;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.Common.Booking.Quotas
{
    public class QuotaItemEditViewModel : BookingStayInfoViewModel
    {
        public QuotaItemEditViewModel(
            BookingStayInfo stayInfo,
            BookingModuleViewModelContext context,
            long propertyId,
            long? companyId = null,
            long? payingCompanyId = null)
            : base(stayInfo, context, 0, propertyId, companyId, payingCompanyId)
        {
            IsActive = true;
        }

        public override bool AllowRoomSelection
        {
            get
            {
                return false;
            }
        }

        public override bool AllowRoomCountSelection
        {
            get
            {
                return true;
            }
        }

        public override bool AllowUndefinedGuests
        {
            get
            {
                return true;
            }
        }

        protected override DateInterval? GetAvailabilityDateInterval(bool detailed)
        {
            // Under 70 days the base choice stands; e.g. 200 days gives Week, or Day when
            // detailed, and 400 days gives Month, or Day when detailed.
            if (DateRange.Model.Span.TotalDays < 70)
                return base.GetAvailabilityDateInterval(detailed);
            else if (!detailed)
                return DateRange.Model.Span.TotalDays > 365 ? DateInterval.Month : DateInterval.Week;
            else
                return DateInterval.Day;
        }
    }
}
