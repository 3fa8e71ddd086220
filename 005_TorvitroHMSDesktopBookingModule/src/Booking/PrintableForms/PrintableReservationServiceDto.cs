/*
 * Turns one service item booked on a timeline item into a flat printable row. The constructor
 * copies the timeline's dates and stay type along with the item's code, name, variant, count and
 * local price.
 */
using Torvitro.HMS.Desktop.BookingModule.Booking.Timelines;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.PrintableForms
{

    public class PrintableReservationServiceDto
    {
        public System.DateTime TimelineDateStart { get; set; }
        public System.DateTime TimelineDateEnd { get; set; }
        public string StayType { get; set; }
        public string ServiceItemCode { get; set; }
        public string ServiceItemName { get; set; }
        public decimal Quantity { get; set; }
        public decimal ServiceItemCost { get; set; }
        public string ServiceItemVariantName { get; set; }

        public PrintableReservationServiceDto(BookingTimelineItemViewModel timeline, BookingTimelineServiceItemViewModel serviceItem)
        {
            TimelineDateStart = timeline.DateFrom;
            TimelineDateEnd = timeline.DateTo;
            // For an enum, ToString gives the member's name as text.
            StayType = timeline.StayType.ToString();
            ServiceItemCode = serviceItem.ServiceItem.Code;
            ServiceItemName = serviceItem.ServiceItem.Name;
            Quantity = serviceItem.Count;
            // The local price is stored as it is and is not multiplied by Quantity here.
            ServiceItemCost = serviceItem.LocalPrice.Amount;
            ServiceItemVariantName = serviceItem.ServiceItemVariant.Name;

        }
    }
}
