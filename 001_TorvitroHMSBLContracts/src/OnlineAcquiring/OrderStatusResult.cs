/*
 * Reports one payment order's status, success flag, error code and message, internal and external
 * ids, amount, currency, and whether it was posted to a folio.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.OnlineAcquiring
{
    [DataContract]
    public class OrderStatusResult
    {
        [DataMember]
        public string OrderStatus { get; set; }

        [DataMember]
        public bool IsSuccess { get; set; }

        [DataMember]
        public int ErrorCode { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public string InnerOrderId { get; set; }

        [DataMember]
        public string ExternalOrderId { get; set; }

        /// <summary>
        /// Amount is held as a long and Currency as an int here, unlike the decimal amount in
        /// SendOrderRequest.
        /// </summary>
        [DataMember]
        public long Amount { get; set; }

        [DataMember]
        public int Currency { get; set; }

        [DataMember]
        public bool PostedToFolio { get; set; }
    }
}
