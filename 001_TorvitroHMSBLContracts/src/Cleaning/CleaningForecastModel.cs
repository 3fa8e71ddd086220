/*
 * Holds one forecast cleaning entry for a room on a date, with its cleaning type, points and adult
 * and child counts, plus the reservations generic number and optional repair request ids.
 */
using System;
using System.Diagnostics;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.Cleaning
{
    /// <summary>
    /// The debugger shows an instance as its date, room id and cleaning type id.
    /// </summary>
    [DebuggerDisplay("{Date}: {RoomId} {CleaningTypeId}")]
    public class CleaningForecastModel
    {
        public DateTime Date { get; set; }
        public long RoomTypeId { get; set; }
        public long RoomId { get; set; }
        public bool AutoAssigned { get; set; }
        public string ReservationsGenericNo { get; set; }
        public long? RepairRequestId { get; set; }
        public long? RepairRequestTypeId { get; set; }
        public long CleaningTypeId { get; set; }
        public decimal Points { get; set; }
        public int AdultCount { get; set; }
        public int ChildrenCount { get; set; }
    }
}
