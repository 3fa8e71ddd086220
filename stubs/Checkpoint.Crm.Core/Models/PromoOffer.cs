// Stand-in for Checkpoint.Crm.Core (loyalty CRM client models): a promo offer the CRM can apply to an order.
using System.Runtime.Serialization;

namespace Checkpoint.Crm.Core.Models
{
    [DataContract]
    public class PromoOffer
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
