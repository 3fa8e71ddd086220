/*
 * Declares PropertyCalendarLoadSegment storage access, plus a list query driven by a
 * PropertyCalendarLoadSegmentsFilter.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.RevenueManagement;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IPropertyCalendarLoadSegmentRepository : IRepository<PropertyCalendarLoadSegment>
    {
        List<PropertyCalendarLoadSegment> FindLoadSegments(PropertyCalendarLoadSegmentsFilter filter);
    }
}
