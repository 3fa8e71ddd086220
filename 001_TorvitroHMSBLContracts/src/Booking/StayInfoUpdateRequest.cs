/*
 * Flags which parts of a booking's stay info an update should change, and limits the update to an
 * optional date range.
 */
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    public class StayInfoUpdateRequest
    {
        public StayInfoUpdateRequest()
        {
        }

        /// <summary>
        /// Sets only three flags. ChangeRoomType, ChangeRoom and ChangePackages keep their true
        /// initializers, and the remaining flags stay false or null.
        /// </summary>
        public StayInfoUpdateRequest(bool applyToAllReservations, bool changeRate, bool changeLayout)
        {
            ApplyToAllReservations = applyToAllReservations;
            ChangeRate = changeRate;
            ChangeLayout = changeLayout;
        }

        public OpenDateRange ApplyDateRange;
        /// <summary>
        /// These three default to true also when the parameterless constructor is used.
        /// </summary>
        public bool ApplyToAllReservations = true;
        public bool ChangeRate = true;
        public bool ChangeLayout = true;
        public bool ChangeRoomType = true;
        public bool ChangeRoom = true;
        public bool ChangePackages = true;
        public bool ChangeManualPricingReasonId;
        public long? ManualPricingReasonId;
        public bool ChangeDiscount;
        public bool ChangeDateIn;
        public bool ChangeDateOut;
        public bool InitialBookingSplit;
        public bool SuppressPriceUpdates;
        public bool RecalcOnlyLocalCurrencyAmount;

        /// <summary>
        /// Returns true when ApplyDateRange is null. Otherwise the range start must pass Contains
        /// with false as the second argument, and the range end must pass the single-argument
        /// Contains.
        /// </summary>
        public bool ShouldProcessDateRange(DateRange range)
        {
            return ApplyDateRange == null || (ApplyDateRange.Contains(range.DateTimeFrom, false) && ApplyDateRange.Contains(range.DateTimeTo));
        }
    }
}
