/*
 * Carries query parameters as string key-value pairs for a payment error request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.OnlineAcquiring
{
    [DataContract]
    public class PaymentErrorRequest
    {
        [DataMember]
        public Dictionary<string, string> QueryParams { get; set; }

        public PaymentErrorRequest() { }
    }
}
