/*
 * Dictionary entry for a guarantee kind: its GuaranteeType, whether it guarantees the reservation
 * or cancels automatically, an optional default amount with its unit, a number of days before
 * arrival, and the origin point of the date.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class GuaranteeKind : PropertySpecificDictionary
    {
        [DataMember]
        public GuaranteeType GuaranteeType { get; set; }

        [DataMember]
        public bool IsReservationGuaranteed { get; set; }

        [DataMember]
        public bool AutoCancel { get; set; }

        [DataMember]
        public GuaranteeAmountUnit? DefaultAmountUnit { get; set; }

        [DataMember]
        public decimal? AmountParameter { get; set; }

        [DataMember]
        public int? PayBeforeArrivalDays { get; set; }

        [DataMember]
        public GuaranteeDateOriginPoint OriginPoint { get; set; }
    }
}
