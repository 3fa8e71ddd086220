/*
 * Carries query parameters as string key-value pairs for a payment success request.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Torvitro.HMS.BL.Contracts.OnlineAcquiring
{
    [DataContract]
    public class PaymentSuccessRequest
    {
        [DataMember]
        public Dictionary<string, string> QueryParams { get; set; }
    }
}
