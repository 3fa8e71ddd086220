// Stand-in for the Quirco framework (Quirco.Common): a container that also carries the data the
// questions are about (for example the duplicates found while saving a profile).
using System.Runtime.Serialization;

namespace Quirco.Common.Infrastructure.Confirmations
{
    [DataContract]
    public class NotificationContainer<T> : NotificationContainer
    {
        [DataMember]
        public T Payload { get; set; }
    }
}
