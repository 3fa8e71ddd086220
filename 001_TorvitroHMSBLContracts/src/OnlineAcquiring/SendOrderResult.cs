/*
 * Returns what registering an order produced: external, internal and public ids, a form URL, a
 * payment view title, a currency string, and an error code with its message.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.OnlineAcquiring
{
    [DataContract]
    public class SendOrderResult
    {
        [DataMember]
        public string ExternalId { get; set; }

        [DataMember]
        public string InternalId { get; set; }

        [DataMember]
        public string FormUrl { get; set; }

        [DataMember]
        public string PaymentViewTitle { get; set; }

        [DataMember]
        public string Currency { get; set; }

        [DataMember]
        public int ErrorCode { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public string PublicId { get; set; }
    }
}
