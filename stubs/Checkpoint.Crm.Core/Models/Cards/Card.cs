// Stand-in for Checkpoint.Crm.Core (loyalty CRM client models): a loyalty card.
using System.Runtime.Serialization;

namespace Checkpoint.Crm.Core.Models.Cards
{
    [DataContract]
    public class Card
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public int? CustomerId { get; set; }

        [DataMember]
        public string TierName { get; set; }
    }
}
