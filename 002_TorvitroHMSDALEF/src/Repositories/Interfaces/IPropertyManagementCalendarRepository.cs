/*
 * Declares PropertyManagementCalendar storage access, plus a list query driven by a
 * PropertyManagementCalendarFilter.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.PropertyCalendars;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IPropertyManagementCalendarRepository : IRepository<PropertyManagementCalendar>
    {
        List<PropertyManagementCalendar> GetByFilter(PropertyManagementCalendarFilter filter);
    }
}
