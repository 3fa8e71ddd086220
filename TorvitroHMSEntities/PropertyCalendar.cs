/*
 * Assigns a day type and a season code to a date range of a property, optionally for one room
 * type. Room type, day type and season code are all nullable ids with navigation properties, so an
 * entry may set only some of them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class PropertyCalendar : TaggedEntity, IPropertySpecificEntity
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public Property Property { get; set; }

        [DataMember]
        public long? RoomTypeId { get; set; }

        [DataMember]
        public RoomType RoomType { get; set; }

        [DataMember]
        public long? DayTypeId { get; set; }

        [DataMember]
        public DayType DayType { get; set; }

        [DataMember]
        public long? SeasonCodeId { get; set; }

        [DataMember]
        public SeasonCode SeasonCode { get; set; }

        [DataMember]
        public DateRange Range { get; set; }
    }
}
