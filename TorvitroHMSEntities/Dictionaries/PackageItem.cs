/*
 * One line of a package: an optional service item variant, transaction code and default folio
 * pocket, together with how and on which day the line applies, its charge type and a decimal
 * quantity.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class PackageItem : TorvitroEntity
    {
        [DataMember]
        public long PackageId { get; set; }

        [DataMember]
        public virtual Package Package { get; set; }

        [DataMember]
        public long? ServiceItemVariantId { get; set; }

        [DataMember]
        public virtual ServiceItemVariant ServiceItemVariant { get; set; }

        /// <summary>
        /// Like DefaultFolioPocketId, this is stored as a bare id with no navigation property.
        /// </summary>
        [DataMember]
        public long? TransactionCodeId { get; set; }

        [DataMember]
        public long? DefaultFolioPocketId { get; set; }

        [DataMember]
        public ServiceItemApplicationType ApplicationType { get; set; }

        [DataMember]
        public PackageItemChargeType ChargeType { get; set; }

        [DataMember]
        public int DayNo { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }
    }
}
