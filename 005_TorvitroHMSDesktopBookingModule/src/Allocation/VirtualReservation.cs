namespace Torvitro.HMS.Desktop.BookingModule.Allocation
{
    using Entities.Shared;

    /// <summary>
    /// A stay placed by the mass distribution before it exists: the room type, rate, company and
    /// layout it will be booked with.
    /// </summary>
    public class VirtualReservation
    {
        public BookingDateRange BookingDateRange { get; set; }

        public long RoomTypeId { get; set; }

        public long RateId { get; set; }

        public long? QuotaCompanyId { get; set; }

        public GuestsLayout Layout { get; set; }
    }
}
