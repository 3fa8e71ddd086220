using Quirco.Common.DAL;
using Quirco.Common.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.BL.Contracts.Rooms;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;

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
