/*
 * Describes one reservation in one room over a date range, with its cleaning state, cleaning
 * statuses and tag ids. Unlike the neighbouring request types it has no data contract attributes.
 */
using System;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    public class ShortTimelineInfo
    {
        public DateRange DateRange { get; set; }
        public long ReservationId { get; set; }
        public long RoomId { get; set; }
        public DateTime DateTimeFrom { get; set; }
        public DateTime DateTimeTo { get; set; }
        public bool IsClean { get; set; }
        public string[] CleaningStatuses { get; set; }
        public long[] TagIds { get; set; }
    }
}
