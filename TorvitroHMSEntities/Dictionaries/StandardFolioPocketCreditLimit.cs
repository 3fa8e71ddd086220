/*
 * Link record pairing a credit limit with a standard folio pocket, with an optional amount.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class StandardFolioPocketCreditLimit : TorvitroEntity
    {
        [DataMember]
        public long CreditLimitId { get; set; }

        [DataMember]
        public virtual CreditLimit CreditLimit { get; set; }

        [DataMember]
        public long StandardFolioPocketId { get; set; }

        [DataMember]
        public virtual StandardFolioPocket StandardFolioPocket { get; set; }

        /// <summary>
        /// Null when no amount is set for this pair.
        /// </summary>
        [DataMember]
        public decimal? CreditLimitAmount { get; set; }
    }
}
