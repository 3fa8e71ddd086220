/*
 * Link record naming, as plain text, an account type listed in
 * TransactionCode.ApplicableAccountTypes.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class TransactionCodeAccountType : TorvitroEntity
    {
        [DataMember]
        public long TransactionCodeId { get; set; }

        [DataMember]
        public virtual TransactionCode TransactionCode { get; set; }

        [DataMember]
        public string AccountType { get; set; }
    }
}
