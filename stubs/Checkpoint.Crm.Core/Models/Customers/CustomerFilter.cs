// Stand-in for Checkpoint.Crm.Core (loyalty CRM client models): what to look customers up by.
using System.Runtime.Serialization;

namespace Checkpoint.Crm.Core.Models.Customers
{
    [DataContract]
    public class CustomerFilter
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string CardNo { get; set; }
    }
}
