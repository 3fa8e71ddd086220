// Stand-in for Checkpoint.Crm.Core (loyalty CRM client models): the offers applied and the discount they give.
using System.Runtime.Serialization;
using Checkpoint.Crm.Core.Models;

namespace Checkpoint.Crm.Core.Commands
{
    [DataContract]
    public class ApplyPromoOffersResponse
    {
        [DataMember]
        public PromoOffer[] AppliedOffers { get; set; }

        [DataMember]
        public decimal DiscountAmount { get; set; }
    }
}
