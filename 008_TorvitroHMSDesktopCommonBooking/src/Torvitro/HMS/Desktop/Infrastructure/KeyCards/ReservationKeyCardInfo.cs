/*
 * Plain data holder for a reservation's key count, arrival and departure times and room id, with
 * no validation.
 */
using System;

namespace Torvitro.HMS.Desktop.Infrastructure.KeyCards
{
    public class ReservationKeyCardInfo
    {
        public int NumberOfKeys { get; set; }
        public string GenericNo { get; set; }
        public DateTime ArrivalDateTime { get; set; }
        public DateTime DepartureDateTime { get; set; }
        public long RoomId { get; set; }
    }
}
