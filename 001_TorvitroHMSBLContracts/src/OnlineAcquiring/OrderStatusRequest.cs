/*
 * Asks for the status of one order by its id, along with a language value.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.OnlineAcquiring
{
    [DataContract]
    public class OrderStatusRequest
    {
        [DataMember]
        public string OrderId { get; set; }

        [DataMember]
        public string Language { get; set; }

        public OrderStatusRequest() { }
    }
}
