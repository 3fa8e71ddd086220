/*
 * Reports the outcome of a refund as an error code and a message.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.OnlineAcquiring
{
    [DataContract]
    public class RefundOrderResult
    {
        [DataMember]
        public int ErrorCode { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
