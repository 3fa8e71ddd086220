/*
 * An address line of a guest profile, with a free-text description, linked through GuestProfileId.
 * IsReference lets the GuestProfile back link serialize without looping.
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
    public class GuestAddress : TaggedEntity
    {
        [DataMember]
        public long GuestProfileId { get; set; }

        [DataMember]
        public GuestProfile GuestProfile { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
