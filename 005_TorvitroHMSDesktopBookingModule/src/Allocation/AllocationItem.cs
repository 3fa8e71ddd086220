/*
 * Holds one allocation request as plain data (room type, rate, company, date window, stay length,
 * gap between stays, man-nights, reservation count, index and guest layout) with no logic of its
 * own.
 */
namespace Torvitro.HMS.Desktop.BookingModule.Allocation
{
    using System;

    using Entities;
    using Entities.Shared;

    public class AllocationItem
    {
        public long RoomTypeId { get; set; }

        public long RateId { get; set; }

        public long? CompanyProfileId { get; set; }

        public CompanyProfile CompanyProfile { get; set; }

        public long Length { get; set; }

        public long BetweenInterval { get; set; }

        public long ManNights { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }

        public long ReservationCount { get; set; }

        public long Index { get; set; }

        public GuestsLayout Layout { get; set; }
    }
}
