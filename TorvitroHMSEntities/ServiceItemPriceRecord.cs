/*
 * One entry of a price list: an amount for a service item variant, tied back to its
 * ServiceItemPrice through ServiceItemPriceId and carrying its own IsActive switch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.EF;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class ServiceItemPriceRecord : TaggedEntity, IHasDeletedFlag
    {
        [DataMember]
        public long ServiceItemPriceId { get; set; }

        [DataMember]
        public ServiceItemPrice ServiceItemPrice { get; set; }

        [DataMember]
        public long ServiceItemVariantId { get; set; }

        [DataMember]
        public decimal Price { get; set; }

        [DataMember]
        public string ComplexPrice { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        /// <summary>
        /// NotMapped, so the flag is serialized but has no database column.
        /// </summary>
        [DataMember]
        [NotMapped]
        public bool IsDeleted { get; set; }
    }
}
