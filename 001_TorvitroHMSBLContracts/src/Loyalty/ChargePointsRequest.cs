/*
 * Serializable points charge request with a property code, two external id strings, a card number
 * or nullable account id, a name, a decimal amount and notes.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Loyalty
{
    [DataContract]
    public class ChargePointsRequest
    {
        [DataMember]
        public string PropertyCode{ get; set; }
        [DataMember]
        public string ExternalId{ get; set; }
        [DataMember]
        public string OrderExternalId{ get; set; }
        [DataMember]
        public string CardNo{ get; set; }
        [DataMember]
        public int? AccountId{ get; set; }
        [DataMember]
        public string Name{ get; set; }
        [DataMember]
        public decimal Amount{ get; set; }
        [DataMember]
        public string Notes{ get; set; }
    }
}
