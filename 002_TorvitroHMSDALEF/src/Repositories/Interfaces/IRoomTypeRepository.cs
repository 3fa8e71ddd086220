/*
 * Read-only property-specific room type repository contract that adds a lookup by ids with an
 * optional repair-request flag and a list of a property's reservable types.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IRoomTypeRepository : IReadonlyPropertySpecificDictionaryRepository<RoomType>
    {
        List<RoomType> GetByIds(List<long> roomTypeIds, bool? canHaveRepairRequest);

        List<RoomType> GetReservableRoomTypes(long propertyId);
    }
}
