using Quirco.Common.DAL;
using Quirco.Common.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Rooms;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IRoomRepository : IReadonlyPropertySpecificDictionaryRepository<Room>
    {
        List<Room> GetByFilter(RoomFilter roomFilter);

        Room GetByIdWithChildren(long roomId);

        List<Room> GetByFilter(List<long> roomIds,List<long> roomTypeIds, List<long> locationIds);

        Room GetBySharedBooking(long sharedBookingId);

        List<RoomDatabaseSwapData> GetDatabaseSwapData(long propertyId);

        List<long> GetSettledReservationsIds(long roomId);

        Task<List<RoomInfo>> GetRoomCurrentStatus(RoomFilter filter);
    }
}
