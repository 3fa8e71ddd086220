/*
 * Attaches a service item variant to a quota item together with a count. QuotaItem.Clone rebuilds
 * these rows for the copy, keeping ServiceItemVariantId and Count.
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
    public class QuotaItemServiceItemVariant : TaggedEntity
    {
        [DataMember]
        public long QuotaItemId { get; set; }

        [DataMember]
        public QuotaItem QuotaItem { get; set; }

        [DataMember]
        public long ServiceItemVariantId { get; set; }

        [DataMember]
        public ServiceItemVariant ServiceItemVariant { get; set; }

        /// <summary>
        /// A decimal rather than an int, so fractional quantities can be stored.
        /// </summary>
        [DataMember]
        public decimal Count { get; set; }
    }
}
