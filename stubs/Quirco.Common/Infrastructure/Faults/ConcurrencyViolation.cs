// Stand-in for the Quirco framework (Quirco.Common): the entity was changed by someone else since it
// was loaded; carries the stored version and who changed it when.
using System;
using System.Runtime.Serialization;

namespace Quirco.Common.Infrastructure.Faults
{
    [DataContract]
    public class ConcurrencyViolation<T>
    {
        [DataMember]
        public T Entity { get; set; }

        [DataMember]
        public string ModifiedByUser { get; set; }

        [DataMember]
        public DateTime? ModifiedDate { get; set; }
    }
}
