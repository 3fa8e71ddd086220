// Stand-in for Checkpoint.Crm.Core (loyalty CRM client models): a card with its balance, as looked up by number.
using System.Runtime.Serialization;

namespace Checkpoint.Crm.Core.Models.Cards
{
    [DataContract]
    public class CardSlimModel
    {
        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public int AccountId { get; set; }

        [DataMember]
        public decimal Balance { get; set; }
    }
}
