/*
 * Guest profile: the personal data of GuestInfoBase plus what a profile holds on its own. That
 * covers an optional main profile, its folio through IHasFolio, a default rate, manual and
 * automatic discounts with who last changed them and when, a source, a duplicate flag, a fax, its
 * addresses and its reservation guests. Each optional link is a nullable key paired with a
 * navigation property.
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
    public class GuestProfile : GuestInfoBase, IHasFolio
    {
        /// <summary>
        /// Points to another GuestProfile; null when this profile has no main profile.
        /// </summary>
        [DataMember]
        public long? MainProfileId { get; set; }

        [DataMember]
        public GuestProfile MainProfile { get; set; }

        [DataMember]
        public long? FolioId { get; set; }

        [DataMember]
        public Folio Folio { get; set; }

        [DataMember]
        public long? DefaultRateId { get; set; }

        [DataMember]
        public Rate DefaultRate { get; set; }

        [DataMember]
        public long? ManualDiscountId { get; set; }

        [DataMember]
        public Discount ManualDiscount { get; set; }

        [DataMember]
        public long? AutomaticDiscountId { get; set; }

        [DataMember]
        public Discount AutomaticDiscount { get; set; }

        [DataMember]
        public long? DiscountChangeUserId { get; set; }

        [DataMember]
        public DateTime? DiscountChangeDate { get; set; }

        [DataMember]
        public string Source { get; set; }

        /// <summary>
        /// Nullable, so a profile can be left unmarked as well as marked true or false.
        /// </summary>
        [DataMember]
        public bool? IsDuplicate { get; set; }

        [DataMember]
        public string Fax { get; set; }

        [DataMember]
        public List<GuestAddress> GuestAddresses { get; set; }

        [DataMember]
        public List<ReservationGuest> ReservationGuests { get; set; }
    }
}
