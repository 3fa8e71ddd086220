/*
 * Bundles a transaction with its booking timeline item and the booking's main guest for template
 * use; the base receives the transaction, Timeline stays reassignable, and Guest is fixed at
 * construction.
 */
using Torvitro.HMS.Desktop.BookingModule.Booking.Timelines;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Folio
{
    public class BookingTransactionTemplateContext : TransactionTemplateContext
    {
        public BookingTimelineItemViewModel Timeline { get; set; }
        public GuestViewModel Guest { get; }

        public BookingTransactionTemplateContext(TransactionViewModel transaction, BookingTimelineItemViewModel timeline, GuestViewModel bookingMainGuest)
            :base(transaction)
        {
            Timeline = timeline;

            Guest = bookingMainGuest;
        }
    }
}
