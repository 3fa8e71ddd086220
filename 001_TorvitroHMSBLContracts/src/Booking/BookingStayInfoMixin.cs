/*
 * Builds the booking stay info for one stay from a quota item. It copies the date range with its
 * charge unit, the rate, daily rate, room type, guest layout, discount, price-keeping reason and
 * quota id, and keeps only the packages that are not deleted.
 */
using System.Linq;

using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    public static class BookingStayInfoMixin
    {
        /// <summary>
        /// A null Range on the item throws here. KeepStayPriceReasonId is carried into
        /// KeepStayPricingReasonId.
        /// </summary>
        public static BookingStayInfo BuildStayInfo(this QuotaItem item)
        {
            var info = new BookingStayInfo
            {
                BookingDateRange = new BookingDateRange(item.Range.DateTimeFrom, item.Range.DateTimeTo, (StayChargeUnit)item.StayChargeUnit),
                Packages = item.Packages?
                    .Where(p => !p.IsDeleted)
                    .Select(p => new Services.BookingPackageModel { PackageId = p.PackageId })
                    .ToArray(),
                RateId = item.RateId,
                DailyRateId = item.DailyRateId,
                RoomTypeId = item.RoomTypeId,
                Layout = item.Layout.Clone(),
                DiscountId = item.DiscountId,
                KeepStayPricingReasonId = item.KeepStayPriceReasonId,
                QuotaId = item.QuotaId
            };
            return info;
        }
    }
}
