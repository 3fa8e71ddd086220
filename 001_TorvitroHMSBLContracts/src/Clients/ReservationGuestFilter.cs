/*
 * Extends TagFilter with an optional arrival date window and a list of reservation statuses for
 * selecting reservation guests.
 */
using Torvitro.HMS.Entities;
using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Clients
{
    [DataContract]
    public class ReservationGuestFilter : TagFilter
    {
        [DataMember]
        public DateTime? ArrivalDateFrom { get; set; }

        [DataMember]
        public DateTime? ArrivalDateTo { get; set; }

        [DataMember]
        public ReservationStatus[] ReservationStatuses { get; set; }
    }
}
