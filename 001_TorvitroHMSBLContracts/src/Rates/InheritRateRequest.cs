/*
 * Data contract for inheriting a rate variant from a base variant: it carries the rate, both
 * variants, the discount to apply and the matrix columns involved. Each member is set once by the
 * constructor and exposed with a setter for serialization.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.Rates
{
    [DataContract]
    public class InheritRateRequest
    {
        public InheritRateRequest(Rate rate, RateVariant baseVariant, RateVariant variant, DiscountInfo discount, RateVariantMatrixColumn[] columns)
        {
            Rate = rate;
            BaseVariant = baseVariant;
            Variant = variant;
            Discount = discount;
            Columns = columns;
        }

        [DataMember]
        public Rate Rate { get; set; }

        [DataMember]
        public RateVariant BaseVariant { get; set; }

        [DataMember]
        public RateVariant Variant { get; set; }

        [DataMember]
        public DiscountInfo Discount { get; set; }

        [DataMember]
        public RateVariantMatrixColumn[] Columns { get; set; }
    }
}
