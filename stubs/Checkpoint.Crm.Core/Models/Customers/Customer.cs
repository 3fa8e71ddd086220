// Stand-in for Checkpoint.Crm.Core (loyalty CRM client models): a CRM customer.
using System;
using System.Runtime.Serialization;

namespace Checkpoint.Crm.Core.Models.Customers
{
    [DataContract]
    public class Customer
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string ExternalId { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string MiddleName { get; set; }

        [DataMember]
        public DateTime? BirthDate { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string Email { get; set; }
    }
}
