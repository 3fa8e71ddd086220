/*
 * Repository contract for rooms, read as property-specific dictionary entries. It adds lookups by
 * room filter, by lists of room, room type and location ids, with children, and by shared booking.
 * It also returns swap data per property, the settled reservation ids of a room, and current room
 * status asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.Rooms;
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
