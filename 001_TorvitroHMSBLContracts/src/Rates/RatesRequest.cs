/*
 * Data contract for a rate calculation request: property, date ranges, packages, optional rate,
 * room type, discount, quota and company filters, room count and guest layout. The constructor is
 * private, so instances come from the static Build methods or from deserialization. The Required
 * and Range attributes state which members validation expects; RoomCount must be at least 1.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Torvitro.HMS.Entities.Shared;
using BookingService = Torvitro.HMS.BL.Contracts.Booking.Services;
using Booking = Torvitro.HMS.BL.Contracts.Booking;

namespace Torvitro.HMS.BL.Contracts.Rates
{
    [DataContract]
    public class RatesRequest
    {
        /// <summary>
        /// Private so that code outside the class must use a Build overload rather than filling an
        /// empty request by hand.
        /// </summary>
        private RatesRequest() { }

        [DataMember]
        [Required]
        public long PropertyId { get; set; }

        [DataMember]
        [Required]
        public BookingDateRange DateRange { get; set; }

        [DataMember]
        public BookingDateRange FullStayDateRange { get; set; }

        [DataMember]
        public BookingService.BookingPackageModel[] PackageIds { get; set; }

        [DataMember]
        public long? DiscountId { get; set; }

        [DataMember]
        public long? DetailedRateId { get; set; }

        [DataMember]
        public long? DailyRateId { get; set; }

        [DataMember]
        public long? DetailedRoomTypeId { get; set; }

        [DataMember]
        public bool Optimize { get; set; }

        [DataMember]
        [Range(1, int.MaxValue)]
        public int RoomCount { get; set; }

		[DataMember]
		public long? CompanyId { get; set; }

        [DataMember]
        public long? PayingCompanyId { get; set; }

        [DataMember]
        public GuestsLayout SummaryLayout { get; set; }

        [DataMember]
        public long? QuotaId { get; set; }

		[DataMember]
		public long? GuestProfileId { get; set; }

        [DataMember]
        public bool InitWithDefaultPackages { get; set; }

        [DataMember]
        public long? TaxSchemeId { get; set; }

        [DataMember]
        public long[] RateIds { get; set; }

        [DataMember]
        public long[] RoomTypeIds { get; set; }

        /// <summary>
        /// Zero is treated like null for the discount, rate and room type ids, so 0 becomes null
        /// and 5 stays 5; quotaId is copied unchanged, even when it is 0. FullStayDateRange,
        /// DailyRateId, company ids, GuestProfileId, TaxSchemeId, RoomTypeIds and Optimize keep
        /// their defaults.
        /// </summary>
        public static RatesRequest Build(long propertyId, BookingDateRange range, BookingService.BookingPackageModel[] packageIds, bool initWithDefaultPackages,
            int roomCount, GuestsLayout summaryLayout, long? discountId, long? rateId, long? roomTypeId, long? quotaId, long[] ratesIds = null) => new RatesRequest
            {
                PropertyId = propertyId,
                DateRange = range,
                PackageIds = packageIds,
                RoomCount = roomCount,
                SummaryLayout = summaryLayout,
                DiscountId = discountId == 0 ? null : discountId,
                DetailedRateId = rateId == 0 ? null : rateId,
                DetailedRoomTypeId = roomTypeId == 0 ? null : roomTypeId,
                QuotaId = quotaId,
                InitWithDefaultPackages = initWithDefaultPackages,
                RateIds = ratesIds
            };

        /// <summary>
        /// A request without packages given by id.
        /// </summary>
        public static RatesRequest Build(long propertyId, BookingDateRange range, bool initWithDefaultPackages, int roomCount, GuestsLayout summaryLayout,
            long? discountId = null, long? rateId = null, long? roomTypeId = null, long? quotaId = null) =>
            Build(propertyId, range, null, initWithDefaultPackages, roomCount, summaryLayout, discountId, rateId, roomTypeId, quotaId);

        /// <summary>
        /// Builds a request for a single room from an existing stay, so RoomCount is fixed at 1 and
        /// default packages are not added. The stay's ids are copied as they are, with no mapping
        /// of zero to null, and RateIds stays null.
        /// </summary>
        public static RatesRequest Build(long propertyId, Booking.BookingStayInfo stayInfo) => new RatesRequest
        {
            PropertyId = propertyId,
            DateRange = stayInfo.BookingDateRange,
            PackageIds = stayInfo.Packages,
            RoomCount = 1,
            SummaryLayout = stayInfo.Layout,
            DiscountId = stayInfo.DiscountId,
            DetailedRateId = stayInfo.RateId,
            DetailedRoomTypeId = stayInfo.RoomTypeId,
            QuotaId = stayInfo.QuotaId,
            InitWithDefaultPackages = false
        };
    }
}
