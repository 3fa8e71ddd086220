/*
 * Data contract that narrows a property management calendar query by property, an optional
 * day-type filter switch and a date range.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.PropertyCalendars
{
    [DataContract]
    public  class PropertyManagementCalendarFilter
    {
        [DataMember]
        public long? PropertyId { get; set; }
		[DataMember]
		public bool? FilterByDayType { get; set; }

		[DataMember]
		public DateRange DateRange { get; set; }
    }
}
