/*
 * Decides whether a room type can take one more blocked room over a date range, and turns the
 * accepted blocks into quota items for a group booking. The constructor stores an availability
 * snapshot, the booking context and the group quota view model, and starts with no blocks.
 * CanBlock reads free counts from the snapshot and subtracts blocks already recorded through
 * BlockDateRange, including blocks on a parent or child room type, so a block counts only after it
 * has been added. GetQuotaItems groups the recorded blocks into one edit item per distinct stay.
 */
namespace Torvitro.HMS.Desktop.BookingModule.Allocation
{
    using System.Collections.Generic;
    using System.Linq;

    using BL.Contracts.Booking.Availability;

    using QuotaViewModel = Groups.Booking.GroupBookingQuotaViewModel;

    public class AllocationAvailabilityCalculator
    {
        private readonly AvailabilityModel _availabilityForRoomTypes;
        private readonly Common.Booking.BookingModuleViewModelContext _context;
        private readonly QuotaViewModel _groupBookingQuotaViewModel;
        /// <summary>
        /// Blocks accepted so far; CanBlock counts the ones overlapping a range, and GetQuotaItems
        /// groups them.
        /// </summary>
        private readonly List<VirtualReservation> _reservations;

        public AllocationAvailabilityCalculator(
            AvailabilityModel availabilityForRoomTypes, Common.Booking.BookingModuleViewModelContext context, QuotaViewModel groupBookingQuotaViewModel)
        {
            _availabilityForRoomTypes = availabilityForRoomTypes;
            _context = context;
            _groupBookingQuotaViewModel = groupBookingQuotaViewModel;

            _reservations = new List<VirtualReservation>();
        }

        public bool CanBlock(Entities.Shared.DateRange range, long roomTypeId)
        {
            // Without an availability row for the room type, nothing can be blocked.
            var availabilityRowFrom = _availabilityForRoomTypes.Rows.FirstOrDefault(x => x.Resource.ResourceId == roomTypeId);

            if (availabilityRowFrom == null)
            {
                return false;
            }

            // Keeps the availability items that overlap the requested range: either endpoint falls
            // inside the range, or the item spans the whole range.
            var list =
                availabilityRowFrom.Items.Where(
                    x => range.Contains(x.DateRange.DateTimeFrom, false) || range.Contains(x.DateRange.DateTimeTo, false) || x.DateRange.Contains(range))
                    .ToList();

            if (!list.Any())
            {
                return false;
            }

            // The matched items must reach from the range start to its end; a gap at either edge
            // leaves part of the range with no free count, so the block is refused.
            if (list.First().DateRange.DateTimeFrom > range.DateTimeFrom || list.Last().DateRange.DateTimeTo < range.DateTimeTo)
            {
                return false;
            }

            // The tightest day decides: with free counts 5, 2 and 4 across the range, only 2 rooms
            // count as available.
            var roomsAvailable = list.Min(x => x.FreeCount);
            // Two blocks overlap when neither ends before the other starts; both ends are compared
            // inclusively.
            var reservedCount = _reservations.Where(x => x.RoomTypeId == roomTypeId).Count(x => x.BookingDateRange.DateTimeTo >= range.DateTimeFrom && x.BookingDateRange.DateTimeFrom <= range.DateTimeTo);

            var roomType = _context.Dictionaries.RoomType.Get(roomTypeId);
            if(roomType.ParentRoomTypeId != null)
            {
                var parentReservedCount = _reservations.Where(x => x.RoomTypeId == roomType.ParentRoomTypeId).Count(x => x.BookingDateRange.DateTimeTo >= range.DateTimeFrom && x.BookingDateRange.DateTimeFrom <= range.DateTimeTo);
                // Each blocked parent room uses ThisComponentCount rooms of this type. Example: 10
                // free, 3 blocked here and 2 parent blocks with a count of 2 gives 10 - 3 - 4 = 3,
                // so the check passes.
                return roomsAvailable - reservedCount - (parentReservedCount * roomType.ThisComponentCount) > 0;
            }

            // Child blocks are divided by each child's component count, and only the largest
            // result is subtracted, not the sum. Division rounds up, so 3 child
            // blocks with a count of 2 use up 2 parent rooms.
            if (roomType.ChildRoomTypes != null && roomType.ChildRoomTypes.Any())
            {
                var childsReservedCounts = roomType.ChildRoomTypes.Select(childRoomType => _reservations.Where(x => x.RoomTypeId == childRoomType.Id).Count(x => x.BookingDateRange.DateTimeTo >= range.DateTimeFrom && x.BookingDateRange.DateTimeFrom <= range.DateTimeTo)).ToList();

                for (var i = 0; i < childsReservedCounts.Count; i++)
                {
                    childsReservedCounts[i] = (childsReservedCounts[i] + roomType.ChildRoomTypes[i].ThisComponentCount - 1) / roomType.ChildRoomTypes[i].ThisComponentCount;
                }

                return roomsAvailable - reservedCount - childsReservedCounts.Max() > 0;
            }

            // The result must stay above zero, so at least one room is left for the new block.
            return roomsAvailable - reservedCount > 0;
        }

        public void BlockDateRange(VirtualReservation range)
        {
            // No capacity check happens here; the block is stored as given.
            _reservations.Add(range);
        }

        public List<Common.Booking.Quotas.QuotaItemEditViewModel> GetQuotaItems()
        {
            var result = new List<Common.Booking.Quotas.QuotaItemEditViewModel>();

            // Blocks share a group only when date range, company, rate, room type and layout all
            // compare equal.
            foreach (var grouping in
                _reservations.GroupBy(x => new { x.BookingDateRange, x.QuotaCompanyId, x.RateId, x.RoomTypeId, x.Layout }))
            {
                var layout = grouping.Key.Layout.Clone();
                // Three equal blocks become one quota item with a room count of 3.
                layout.RoomCount = grouping.Count();
                layout.IsUndefined = false;

                var r = new  Common.Booking.Quotas.QuotaItemEditViewModel(
                    new BL.Contracts.Booking.BookingStayInfo
                    {
                        BookingDateRange = grouping.Key.BookingDateRange,
                        Layout = layout,
                        QuotaId = _groupBookingQuotaViewModel.Model.ParentId,
                        RoomTypeId = grouping.Key.RoomTypeId,
                        RateId = grouping.Key.RateId,
                        QuotaCompanyId = grouping.Key.QuotaCompanyId
                    },
                    _context,
                    _groupBookingQuotaViewModel.Model.PropertyId,
                    grouping.Key.QuotaCompanyId,
                    _groupBookingQuotaViewModel.PayingCompanyProfileId)
                {QuotaId = _groupBookingQuotaViewModel.Model.ParentId};

                // Packages are cleared on the model after construction, so the quota item carries
                // none.
                r.Model.Packages = null;

                result.Add(r);
            }

            return result;
        }
    }
}
