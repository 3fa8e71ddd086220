using System;

namespace Torvitro.HMS.Desktop.Common.Booking.BookingStay
{
    /// <summary>
    /// Something (a stay) that holds the room chosen for it and tells when the room changes.
    /// </summary>
    public interface IHasRoom
    {
        long? RoomId { get; set; }

        event EventHandler RoomIdChanged;
    }
}
