/*
 * Plain filter without data contract attributes, holding an optional property, two date ranges and
 * a set of status strings.
 */
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.RevenueManagement
{
    public class PropertyCalendarLoadSegmentsFilter
    {
        public long? PropertyId { get; set; }
        public DateRange DateRange { get; set; }
        public DateRange AnalysisDateRange { get; set; }
        public string[] Status { get; set; }
    }
}
