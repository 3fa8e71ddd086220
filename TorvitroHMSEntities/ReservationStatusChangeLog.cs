/*
 * Ties one entry of the inherited StatusChangeLog record to one reservation, through the
 * non-nullable ReservationId and the Reservation object it names.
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
    public class ReservationStatusChangeLog : StatusChangeLog
    {
        [DataMember]
        public long ReservationId { get; set; }

        [DataMember]
        public Reservation Reservation { get; set; }
    }
}
