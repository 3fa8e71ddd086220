// Stand-in for Checkpoint.Crm.Core (loyalty CRM client models): the card tiers (levels) by name.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Checkpoint.Crm.Core.Models.Cards
{
    [DataContract]
    public class TierList
    {
        [DataMember]
        public List<string> Items { get; set; } = new List<string>();
    }
}
