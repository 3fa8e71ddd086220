// Stand-in for Checkpoint.Crm.Core (loyalty CRM client models): asks the CRM to apply promo offers to an order.
using System.Runtime.Serialization;

namespace Checkpoint.Crm.Core.Commands
{
    [DataContract]
    public class ApplyPromoOffersRequest
    {
        [DataMember]
        public string OrderExternalId { get; set; }

        [DataMember]
        public string CardNo { get; set; }

        [DataMember]
        public int[] PromoOfferIds { get; set; }
    }
}
