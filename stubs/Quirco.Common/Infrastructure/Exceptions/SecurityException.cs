// Stand-in for the Quirco framework (Quirco.Common): fault sent when the caller lacks a permission.
using System.Runtime.Serialization;

namespace Quirco.Common.Infrastructure.Exceptions
{
    [DataContract]
    public class SecurityException
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Permission { get; set; }
    }
}
