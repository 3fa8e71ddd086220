/*
 * Flattens one booking timeline item into a single printable row of strings, counts, flags and
 * money figures for a reservation form. The constructor reads the timeline's room type, room,
 * rate, discount, packages, service items, guest layout and costs once, so later changes to the
 * timeline do not reach this object. Optional parts that are absent leave their properties at the
 * default: null for strings and for the nullable discount amount. Package and service item lists
 * are reduced to comma-joined code lists, and their full detail is left to the per-item printable
 * rows.
 */
using System;
using System.Linq;
using Torvitro.HMS.Desktop.BookingModule.Booking.Timelines;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.PrintableForms
{
    public class PrintableReservationTimelineDto
    {
        public PrintableReservationTimelineDto(BookingTimelineItemViewModel timeline)
        {
            TimelineDateStart = timeline.DateFrom;
            TimelineDateEnd = timeline.DateTo;
            StayType = timeline.StayType.ToString();
            IsCurrent = timeline.IsCurrent;
            IsProcessed = timeline.IsProcessed;
            RoomTypeCode = timeline.RoomType.Code;
            RoomTypeName = timeline.RoomType.Name;
            RoomTypeComment = timeline.RoomType.Comment;
            // A room type without a category leaves both category properties null instead of
            // failing.
            RoomTypeCategoryCode = timeline.RoomType.RoomTypeCategory?.Code;
            RoomTypeCategoryName = timeline.RoomType.RoomTypeCategory?.Name;
            // The timeline may have no room assigned. In that case RoomCode and RoomName stay
            // null.
            if (timeline.Room != null)
            {
                RoomCode = timeline.Room.Code;
                RoomName = timeline.Room.Name;
            }
            RateCode = timeline.Rate.Code;
            RateName = timeline.Rate.Name;
            RateDescription = timeline.Rate.Description;
            // Without a discount, all four discount properties stay null. This is why
            // DiscountAmount is a nullable decimal.
            if (timeline.Discount != null)
            {
                DiscountCode = timeline.Discount.Code;
                DiscountName = timeline.Discount.Name;
                DiscountAmount = timeline.Discount.DiscountAmount;
                DiscountUnits = timeline.Discount.DiscountUnits.ToString();
            }
            if (timeline.Packages != null)
            {
                // The codes are joined in list order. For example, packages BRK and SPA give "BRK,
                // SPA". An empty list gives an empty string, while a null list leaves null.
                PackageCodes = string.Join(", ", timeline.Packages.Select(a => a.Package.Code));
            }
            if (timeline.ServiceItems != null)
            {
                ServiceItemCodes = string.Join(", ", timeline.ServiceItems.Select(a => a.ServiceItem.Code));
            }
            // This is the layout's own text form. The separate counts below give the same guests
            // split into adults and five child bands.
            LayoutString = timeline.Model?.Layout.ToString();
            AdultCount = timeline.Model.Layout.AdultCount;
            Child1Count = timeline.Model.Layout.Child1Count;
            Child2Count = timeline.Model.Layout.Child2Count;
            Child3Count = timeline.Model.Layout.Child3Count;
            Child4Count = timeline.Model.Layout.Child4Count;
            Child5Count = timeline.Model.Layout.Child5Count;
            // The stay cost is taken from the Amount of the local-currency price. The package and
            // service totals are already plain decimals on the timeline.
            StayCost = timeline.StayPriceLocalCurrency.Amount;
            PackagesCost = timeline.PackagesCostInLocalCurrency;
            ServiceItemsCost = timeline.ServiceItemsCostInLocalCurrency;
            // The included tax is kept separately for stay, packages and services and is not
            // summed here, so a form can show each part or add them itself.
            StayIncludedTaxAmount = timeline.StayIncludedTaxAmount;
            PackagesIncludedTaxAmount = timeline.PackagesIncludedTaxAmount;
            ServiceItemsIncludedTaxAmount = timeline.ServiceItemsIncludedTaxAmount;
        }
        public System.DateTime TimelineDateStart { get; set; }
        public System.DateTime TimelineDateEnd { get; set; }
        public string StayType { get; set; }
        public bool IsCurrent { get; set; }
        public bool IsProcessed { get; set; }

        public string RoomTypeCode { get; set; }
        public string RoomTypeName { get; set; }
        public string RoomTypeComment { get; set; }
        public string RoomTypeCategoryCode { get; set; }
        public string RoomTypeCategoryName { get; set; }
        public string RoomCode { get; set; }
        public string RoomName { get; set; }
        public string RateCode { get; set; }
        public string RateName { get; set; }
        public string RateDescription { get; set; }
        public string DiscountCode { get; set; }
        public string DiscountName { get; set; }
        public decimal? DiscountAmount { get; set; }
        public string DiscountUnits { get; set; }
        public string PackageCodes { get; set; }
        public string ServiceItemCodes { get; set; }
        public string LayoutString { get; set; }
        public int AdultCount { get; set; }
        public int Child1Count { get; set; }
        public int Child2Count { get; set; }
        public int Child3Count { get; set; }
        public int Child4Count { get; set; }
        public int Child5Count { get; set; }
        public decimal StayCost { get; set; }
        public decimal PackagesCost { get; set; }
        public decimal ServiceItemsCost { get; set; }
        public decimal StayIncludedTaxAmount { get; set; }
        public decimal PackagesIncludedTaxAmount { get; set; }
        public decimal ServiceItemsIncludedTaxAmount { get; set; }
    }
}
