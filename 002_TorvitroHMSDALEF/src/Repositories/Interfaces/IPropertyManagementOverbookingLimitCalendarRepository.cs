/*
 * Declares access to the overbooking-limit calendar, plus a list query by property id, a DateRange
 * and an array of room type ids.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IPropertyManagementOverbookingLimitCalendarRepository : IRepository<PropertyManagementOverbookingLimitCalendar>
    {
        List<PropertyManagementOverbookingLimitCalendar> GetOverbookingLimit(long propertyId, DateRange dateRange, long[] roomTypeIds);
    }
}
