/*
 * Asks for a refund of an order by its id, with the amount given as a double.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.OnlineAcquiring
{
    [DataContract]
    public class RefundOrderRequest
    {
        [DataMember]
        public string OrderId { get; set; }

        [DataMember]
        public double Amount { get; set; }
    }

}
