using Quirco.Common.DAL;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IPropertyManagementOverbookingLimitCalendarRepository : IRepository<PropertyManagementOverbookingLimitCalendar>
    {
        List<PropertyManagementOverbookingLimitCalendar> GetOverbookingLimit(long propertyId, DateRange dateRange, long[] roomTypeIds);
    }
}
