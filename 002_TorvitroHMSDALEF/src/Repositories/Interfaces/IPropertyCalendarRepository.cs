/*
 * Declares PropertyCalendar storage access with two GetByFilter overloads: one takes a property id
 * with optional date bounds, and the other takes a PropertyCalendarFilter object.
 */
using System.Collections.Generic;
using System;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.PropertyCalendars;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IPropertyCalendarRepository : IRepository<PropertyCalendar>
    {
        List<PropertyCalendar> GetByFilter(long propertyId, DateTime? dateFrom, DateTime? dateTo);

        List<PropertyCalendar> GetByFilter(PropertyCalendarFilter filter);
    }
}
