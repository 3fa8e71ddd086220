/*
 * Carries a company profile's nullable Id, generic number and name as a serializable data
 * contract.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Clients
{
    [DataContract]
    public class CompanyProfileDto
    {
        [DataMember]
        public long? Id { get; set; }

        [DataMember]
        public string GenericNo { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
