/*
 * Describes a payment order to register: id, folio number, amount, return and failure URLs,
 * description, folio transactions, an optional session timeout in seconds, and an email.
 */
using Torvitro.HMS.Messages.Folio;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.OnlineAcquiring
{
    [DataContract]
    public class SendOrderRequest
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string FolioGenericNo { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public string ReturnUrl { get; set; }

        [DataMember]
        public string FailUrl { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Transaction here comes from the folio messages namespace, not from the entities
        /// namespace.
        /// </summary>
        [DataMember]
        public Transaction[] Transactions { get; set; }

        [DataMember]
        public int? SessionTimeoutSecs { get; set; }

        [DataMember]
        public string Email { get; set; }
    }

}
