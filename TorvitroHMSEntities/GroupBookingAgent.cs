/*
 * Links a group booking to an agent company profile through AccountId, optionally with a company
 * commission record. It also takes part in IBookingAgentEntity.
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
    public class GroupBookingAgent : TaggedEntity, IBookingAgentEntity
    {
        [DataMember]
        public long GroupBookingId { get; set; }

        [DataMember]
        public GroupBooking GroupBooking { get; set; }

        [DataMember]
        public long AccountId { get; set; }

        /// <summary>
        /// The Account navigation is typed CompanyProfile and is paired with AccountId.
        /// </summary>
        [DataMember]
        public CompanyProfile Account { get; set; }

        [DataMember]
        public long? CompanyComissionId { get; set; }

        [DataMember]
        public CompanyComission CompanyComission { get; set; }
    }
}
