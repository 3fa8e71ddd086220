using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Issuing authority of identity documents (migration service directory).
    /// </summary>
    [DataContract(IsReference = true)]
    public class AuthorityOrgan : TorvitroEntity
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string AuthorityOrganCode { get; set; }

        [DataMember]
        public long AuthorityId { get; set; }
    }
}
