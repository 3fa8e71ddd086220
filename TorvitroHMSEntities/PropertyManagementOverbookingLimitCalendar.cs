/*
 * A management calendar entry setting an overbooking limit for one room type of a property over a
 * date range. Unlike the other calendars, its room type id is required.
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
    public class PropertyManagementOverbookingLimitCalendar : PropertyManagementCalendar
    {
        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public RoomType RoomType { get; set; }

        [DataMember]
        public int OverbookingLimit { get; set; }
    }
}
