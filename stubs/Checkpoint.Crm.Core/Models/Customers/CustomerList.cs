// Stand-in for Checkpoint.Crm.Core (loyalty CRM client models): customers found.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Checkpoint.Crm.Core.Models.Customers
{
    [DataContract]
    public class CustomerList
    {
        [DataMember]
        public List<Customer> Items { get; set; } = new List<Customer>();
    }
}
