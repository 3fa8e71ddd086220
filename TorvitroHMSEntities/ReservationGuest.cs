/*
 * Describes one guest of a reservation, extending the shared guest info. It adds an optional link
 * to a stored guest profile, per-guest arrival and departure dates, and a visit purpose. It also
 * holds a legal representative, a responsible person, a previous visit address and vehicle
 * details. ReservationsWhereGuestIsMain is the reverse side of Reservation.MainGuest.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class ReservationGuest : GuestInfoBase
    {
        [DataMember]
        public long ReservationId { get; set; }

        [DataMember]
        public Reservation Reservation { get; set; }

        [DataMember]
        public long? GuestProfileId { get; set; }

        [DataMember]
        public GuestProfile GuestProfile { get; set; }

        /// <summary>
        /// Nullable per guest, and separate from the reservation's required ArrivalDate and
        /// DepartureDate.
        /// </summary>
        [DataMember]
        public DateTime? ArrivalDate { get; set; }

        [DataMember]
        public DateTime? DepartureDate { get; set; }

        [DataMember]
        public long? VisitPurposeId { get; set; }

        /// <summary>The legal representative of a minor guest.</summary>
        [DataMember]
        public long? LegalRepresentativeId { get; set; }

        /// <summary>
        /// Typed as GuestInfoBase, so the representative can be any guest info record, not only a
        /// reservation guest.
        /// </summary>
        [DataMember]
        public GuestInfoBase LegalRepresentative { get; set; }

        /// <summary>The employee responsible for the guest.</summary>
        [DataMember]
        public long? ResponsiblePersonId { get; set; }

        [DataMember]
        public UserProfile ResponsiblePerson { get; set; }

        [DataMember]
        public string PreviousVisitAddress { get; set; }

        [DataMember]
        public string VehicleInfo { get; set; }

        [DataMember]
        public List<Reservation> ReservationsWhereGuestIsMain { get; set; }

        /// <summary>Key cards issued to the guest (filled by queries, not mapped).</summary>
        [DataMember]
        [NotMapped]
        public List<ReservationKeyCard> KeyCards { get; set; }
    }
}
