/*
 * Holds one commission setting of a company profile. The Amount is read together with
 * DiscountUnits, and the setting has an optional currency and the booking sources it covers.
 * IsDefault flags it as a default commission.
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
    public class CompanyComission : TaggedEntity
    {
        [DataMember]
        public long CompanyProfileId { get; set; }

        [DataMember]
        public CompanyProfile CompanyProfile { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public DiscountUnit DiscountUnits { get; set; }

        /// <summary>
        /// A nullable CurrencyId means a commission may carry no currency.
        /// </summary>
        [DataMember]
        public long? CurrencyId { get; set; }

        [DataMember]
        public Currency Currency { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }

        [DataMember]
        public List<Channels.ChannelBookingSource> BookingSources { get; set; }
    }
}
