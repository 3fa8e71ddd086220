/*
 * Cached guest figures for one property and room type: the standard and maximum guest counts that
 * apply from StartDate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Entities.Cache
{
    [DataContract(IsReference = true)]
    public class PropertyDailyStats : TorvitroEntity
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public Property Property { get; set; }

        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public RoomType RoomType { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// EndDate may be null while StartDate is always set, so a period need not have an end.
        /// </summary>
        [DataMember]
        public DateTime? EndDate { get; set; }

        [DataMember]
        public int StandardGuestCount { get; set; }

        [DataMember]
        public int MaxGuestCount { get; set; }
    }
}
