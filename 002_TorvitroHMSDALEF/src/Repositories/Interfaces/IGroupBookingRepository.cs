/*
 * Declares GroupBooking storage access: a lookup by generic number, a short-info load by id, a
 * filtered list of GroupBookingDto, and the ids of one property's bookings in the given statuses.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.Booking.Groups;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IGroupBookingRepository : IRepository<GroupBooking>
    {
        GroupBooking GetByGenericNo(string genericNo);

        GroupBooking GetShortInfo(long id);

        List<GroupBookingDto> FindGroupBookings(GroupBookingFilter filter);

        List<long> GetGroupBookingIdsByStatus(long propertyId, string[] statuses);
    }
}
