// Stand-in for the Quirco framework (Quirco.Common): an expected business fault sent to the client
// with a title and message meant for the user.
using System.Runtime.Serialization;

namespace Quirco.Common.Infrastructure.Faults
{
    [DataContract]
    public class KnownFault
    {
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public KnownFaultType FaultKind { get; set; }

        /// <summary>Important faults are always shown to the user.</summary>
        [DataMember]
        public bool Important { get; set; }
    }
}
