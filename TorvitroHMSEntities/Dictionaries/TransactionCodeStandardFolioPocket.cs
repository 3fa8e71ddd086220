/*
 * Link record pairing a transaction code with a standard folio pocket by both ids;
 * TransactionCode.ApplicableStandardFolioPockets holds these links.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class TransactionCodeStandardFolioPocket : TorvitroEntity
    {
        [DataMember]
        public long TransactionCodeId { get; set; }

        [DataMember]
        public virtual TransactionCode TransactionCode { get; set; }

        [DataMember]
        public long StandardFolioPocketId { get; set; }

        [DataMember]
        public virtual StandardFolioPocket StandardFolioPocket { get; set; }
    }
}
