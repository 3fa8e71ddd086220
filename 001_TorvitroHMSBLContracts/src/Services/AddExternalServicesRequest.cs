/*
 * Data contracts that ask to add or refund external services, each item given by an external id
 * and a decimal quantity.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Services
{
    [DataContract]
    public class AddExternalServicesRequest
    {
        [DataMember]
        public bool Refund { get; set; }

        [DataMember]
        public AddExternalServiceItem[] Items { get; set; }
    }

    [DataContract]
    public class AddExternalServiceItem
    {
        [DataMember]
        public string ExternalId { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }
    }
}
