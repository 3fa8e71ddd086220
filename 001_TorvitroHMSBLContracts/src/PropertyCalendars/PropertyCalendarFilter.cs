/*
 * Data contract of optional criteria for property calendar queries: property, a day-type filter
 * switch, and day type, season code and room type ids.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.PropertyCalendars
{
    [DataContract]
	public class PropertyCalendarFilter
	{
		[DataMember]
		public long? PropertyId { get; set; }
		[DataMember]
		public bool? FilterByDayType { get; set; }
		[DataMember]
		public long? DayTypeId { get; set; }
		[DataMember]
		public long? SeasonCodeId { get; set; }
		[DataMember]
		public long? RoomTypeId { get; set; }
	}
}
