/*
 * Data contract for asking about one rate variant column: the guest class type plus an optional
 * guest-count range, either bound of which may be left unset.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.Rates
{
    [DataContract]
    public class RateVariantColumnRequest
    {
        [DataMember]
        public RateVariant RateVariant { get; set; }

        [DataMember]
        public GuestClassType GuestClassType { get; set; }

        [DataMember]
        public int? ApplicableGuestCountTo { get; set; }

        [DataMember]
        public int? ApplicableGuestCountFrom { get; set; }
    }
}
