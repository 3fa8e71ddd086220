/*
 * Priced variant of a service item with currency, posting settings and a deletion date;
 * ServiceItem.ServiceVariants lists them, and IsReference lets the back-link serialize.
 */
using System;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Sold variant of a service item with its price.
    /// </summary>
    [DataContract(IsReference = true)]
    public class ServiceItemVariant : TorvitroEntity
    {
        [DataMember]
        public long ServiceItemId { get; set; }

        [DataMember]
        public virtual ServiceItem ServiceItem { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string NameEn { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public decimal Price { get; set; }

        [DataMember]
        public long CurrencyId { get; set; }

        [DataMember]
        public virtual Currency Currency { get; set; }

        /// <summary>
        /// Kept as raw text; nothing in this class parses or checks it.
        /// </summary>
        [DataMember]
        public string ComplexPrice { get; set; }

        [DataMember]
        public bool AllowCustomPrice { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }

        [DataMember]
        public bool IsPackageOnly { get; set; }

        [DataMember]
        public bool DontPost { get; set; }

        /// <summary>
        /// Same enum as ServiceItem.ApplicationType, so a variant holds its own charging mode next
        /// to its item's.
        /// </summary>
        [DataMember]
        public ServiceItemApplicationType ApplicationType { get; set; }

        /// <summary>
        /// One of None, BackDated or Permanent from ServiceItemVariantPostingSchema.
        /// </summary>
        [DataMember]
        public ServiceItemVariantPostingSchema PostingSchema { get; set; }

        [DataMember]
        public TimeSpan? ServiceTime { get; set; }

        /// <summary>
        /// Nullable; no other member of this class reads it.
        /// </summary>
        [DataMember]
        public DateTime? DeletedDate { get; set; }
    }
}
