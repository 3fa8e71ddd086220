// Stand-in for Checkpoint.Crm.Core (loyalty CRM client models): one points operation on a customer account.
using System;
using System.Runtime.Serialization;

namespace Checkpoint.Crm.Core.Models.Shared
{
    [DataContract]
    public class AccountOperation
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int AccountId { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string ExternalId { get; set; }
    }
}
