/*
 * Records a count of rooms of one room type for a date range, tied to a quota and a property.
 * Every link here is required: the property, the quota and the room type each have a non-nullable
 * id beside their object, and Count is a plain int with no range check here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Entities.Availability;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class RoomBlock : TaggedEntity, IPropertySpecificEntity
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public Property Property { get; set; }

        [DataMember]
        public long QuotaId { get; set; }

        [DataMember]
        public Quota Quota { get; set; }

        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public RoomType RoomType { get; set; }

        [DataMember]
        public DateRange DateRange { get; set; }

        [DataMember]
        public int Count { get; set; }
    }
}
