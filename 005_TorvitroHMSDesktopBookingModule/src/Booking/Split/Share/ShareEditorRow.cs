using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Split.Share
{
    /// <summary>
    /// A row of the share grid: one split reservation and its cell for every night; the totals row
    /// has no reservation.
    /// </summary>
    public sealed class ShareEditorRow
    {
        public ShareEditorRow(BookingViewModel reservation, List<IShareEditorCell> items)
        {
            Reservation = reservation;
            Items = items;
        }

        public BookingViewModel Reservation { get; }

        public List<IShareEditorCell> Items { get; }
    }
}
