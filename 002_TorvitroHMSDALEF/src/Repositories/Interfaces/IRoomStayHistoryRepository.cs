/*
 * Repository contract for room stay history that adds a lookup by room and an optional shared
 * booking.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IRoomStayHistoryRepository : IRepository<RoomStayHistory>
    {
        RoomStayHistory Get(long roomId, long? sharedBookingId);
    }
}
