/*
 * One phone number of a guest record, linked to its owner by both key and navigation property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class GuestPhone : TaggedEntity
    {
        [DataMember]
        public long GuestInfoBaseId { get; set; }

        [DataMember]
        public GuestInfoBase GuestInfoBase { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// GuestInfoBaseDataComparer ignores this field and compares only PhoneNumber.
        /// </summary>
        [DataMember]
        public string PhoneType { get; set; }
    }
}
