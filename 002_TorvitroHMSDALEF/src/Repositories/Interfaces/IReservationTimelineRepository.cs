/*
 * Repository contract for reservation timelines with extra reads. It returns timelines that match
 * a filter, and room occupation timelines and occupation info, both asynchronously. It also gives
 * guest genders and ages per room for a room type and stay range, optionally leaving out one
 * shared booking. Finally, it gives a dashboard indicator for a property, a moment and an
 * indicator type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.BL.Contracts.Rooms;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IReservationTimelineRepository : IRepository<ReservationTimeline>
    {
        List<ReservationTimeline> GetTimelinesByFilter(TimelineFilter filter);

        Task<List<ShortTimelineInfo>> GetRoomOccupationTimelinesAsync(RoomFilter filter);

        Task<List<RoomOccupationInfo>> GetRoomOccupationInfoAsync(RoomFilter filter);

        IEnumerable<RoomAgeGendersInfo> GetRoomsGuestsGendersAndAges(long roomTypeId, DateRange stayRange, long? excludeSharedBookingId);

        DashboardIndicator GetDashboardIndicator(long propertyId, DateTime dateTime, DashboardIndicatorType indicatorType);
    }
}
