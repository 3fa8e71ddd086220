using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Price matrix column: the guest class and the guest count range it prices.
    /// </summary>
    [DataContract(IsReference = true)]
    public class RateVariantMatrixColumn : TorvitroEntity
    {
        [DataMember]
        public long RateVariantId { get; set; }

        [DataMember]
        public virtual RateVariant RateVariant { get; set; }

        [DataMember]
        public GuestClassType GuestClass { get; set; }

        [DataMember]
        public int ApplicableGuestCountFrom { get; set; }

        [DataMember]
        public int ApplicableGuestCountTo { get; set; }
    }
}
