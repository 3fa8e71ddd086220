/*
 * Data contract for a discount: a decimal amount and the unit it is expressed in, both set by the
 * constructor and serialized as data members.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.Rates
{
    [DataContract]
    public class DiscountInfo
    {
        public DiscountInfo(decimal value, DiscountUnit units)
        {
            Value = value;
            Units = units;
        }

        [DataMember]
        public DiscountUnit Units { get; set; }

        [DataMember]
        public decimal Value { get; set; }
    }
}
