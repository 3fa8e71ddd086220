// Stand-in for the Quirco framework (Quirco.Common): the identity of a signed-in user.
using System.Runtime.Serialization;
using System.Security.Principal;

namespace Quirco.Common.Infrastructure.Security
{
    [DataContract]
    public class QuircoIdentity : IIdentity
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string AuthenticationType { get; set; }

        public bool IsAuthenticated => !string.IsNullOrEmpty(Name);
    }
}
