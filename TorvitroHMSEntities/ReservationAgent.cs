/*
 * Links a reservation to an agent account, a company profile held in Account, with an optional
 * commission record. ReservationId and AccountId are both required ids.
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
    public class ReservationAgent : TaggedEntity, IBookingAgentEntity
    {
        [DataMember]
        public long ReservationId { get; set; }

        [DataMember]
        public Reservation Reservation { get; set; }

        [DataMember]
        public long AccountId { get; set; }

        [DataMember]
        public CompanyProfile Account { get; set; }

        /// <summary>
        /// Nullable, unlike the other two ids.
        /// </summary>
        [DataMember]
        public long? CompanyComissionId { get; set; }

        [DataMember]
        public CompanyComission CompanyComission { get; set; }
    }
}
