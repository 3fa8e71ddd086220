/*
 * Folio operation response extended with an array of promo offers and an optional bonus payment
 * limit, which is null when not set.
 */
using System.Runtime.Serialization;
using Checkpoint.Crm.Core.Models;
using Torvitro.HMS.BL.Contracts.Folio;

namespace Torvitro.HMS.BL.Contracts.Loyalty
{
    [DataContract]
    public class FolioPromoOffersResponse : FolioOperationResponse
    {
        [DataMember]
        public PromoOffer[] Offers { get; set; }

        [DataMember]
        public decimal? BonusPaymentLimit { get; set; }
    }
}
