// Stand-in for Checkpoint.Crm.Core (loyalty CRM client models): the offers that may be applied to an order.
using System.Runtime.Serialization;

namespace Checkpoint.Crm.Core.Models.Orders
{
    [DataContract]
    public class ApplicablePromoOffersResponse
    {
        [DataMember]
        public PromoOffer[] Offers { get; set; }

        /// <summary>Null leaves the bonus payment limit unset.</summary>
        [DataMember]
        public decimal? BonusPaymentLimit { get; set; }
    }
}
