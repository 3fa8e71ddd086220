// Stand-in for Checkpoint.Crm.Core (loyalty CRM client models): a list of cards.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Checkpoint.Crm.Core.Models.Cards
{
    [DataContract]
    public class CardList
    {
        [DataMember]
        public List<Card> Items { get; set; } = new List<Card>();
    }
}
