/*
 * Immutable summary row for one date range and room type code, filled once by the constructor from
 * counts summed over occupation entries. BlocksReleased holds a sum of negative block counts, so
 * it is zero or below. DistinctRooms counts rooms, not entries.
 */
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.BookingModule.Availability.Diagnostics
{
    public class SummaryItemModel
    {
        public DateRange DateRange { get; }
        public string RoomTypeCode { get; }
        public int Reservations { get; }
        public int InBlocks { get; }
        public int BlocksReservations { get; }
        public int BlocksReleased { get; }
        public int OutOfOrder { get; }
        public int OutOfInventory { get; }
        public int DistinctRooms { get; }
        public int Total { get; }

        public SummaryItemModel(DateRange dateRange, string roomTypeCode, int reservations, int inBlocks, int blocksReservations, int blocksReleased, int outOfOrder, int outOfInventory, int distinctRooms, int total)
        {
            DateRange = dateRange;
            RoomTypeCode = roomTypeCode;
            Reservations = reservations;
            InBlocks = inBlocks;
            BlocksReservations = blocksReservations;
            BlocksReleased = blocksReleased;
            OutOfOrder = outOfOrder;
            OutOfInventory = outOfInventory;
            DistinctRooms = distinctRooms;
            Total = total;
        }
    }
}
