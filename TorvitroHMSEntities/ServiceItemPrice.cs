/*
 * A named price list of one property, valid from DateFrom and switched on or off by IsActive,
 * whose Prices records carry the amounts for service item variants.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.EF;
using Quirco.Common.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class ServiceItemPrice : TaggedEntity, IHasDeletedFlag, IPropertySpecificEntity, ISimpleDictionaryEntity
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public DateTime DateFrom { get; set; }

        /// <summary>
        /// Null leaves the price list without an end date.
        /// </summary>
        [DataMember]
        public DateTime? DateTo { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public List<ServiceItemPriceRecord> Prices { get; set; }

        /// <summary>
        /// NotMapped, so the flag is serialized but has no database column.
        /// </summary>
        [DataMember]
        [NotMapped]
        public bool IsDeleted { get; set; }
    }
}
