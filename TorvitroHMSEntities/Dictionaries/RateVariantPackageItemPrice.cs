/*
 * Price of one package item inside a rate variant, in a stated currency. Unlike the matrix cells,
 * Price is not nullable, so every entry carries an amount, zero by default.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class RateVariantPackageItemPrice : TorvitroEntity
    {
        [DataMember]
        public long RateVariantId { get; set; }

        [DataMember]
        public virtual RateVariant RateVariant { get; set; }

        [DataMember]
        public long PackageItemId { get; set; }

        [DataMember]
        public virtual PackageItem PackageItem { get; set; }

        [DataMember]
        public long CurrencyId { get; set; }

        [DataMember]
        public virtual Currency Currency { get; set; }

        [DataMember]
        public decimal Price { get; set; }
    }
}
