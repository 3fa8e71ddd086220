// Stand-in for Checkpoint.Crm.Core (loyalty CRM client models): an order known to the CRM.
using System.Runtime.Serialization;

namespace Checkpoint.Crm.Core.Models.Orders
{
    [DataContract]
    public class Order
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string ExternalId { get; set; }

        [DataMember]
        public decimal Amount { get; set; }
    }
}
