/*
 * Serializable request carrying an array of promo offer ids, which is null until assigned.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Loyalty
{
    [DataContract]
    public class ApplyPromoOffersRequest
    {
        [DataMember]
        public int[] PromoOfferIds { get; set; }
    }
}
