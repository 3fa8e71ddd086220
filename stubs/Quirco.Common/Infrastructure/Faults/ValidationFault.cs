// Stand-in for the Quirco framework (Quirco.Common): a validation failure that sends back the
// entities as the server saw them, with the failed rules.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quirco.Common.Infrastructure.Faults
{
    [DataContract]
    public class ValidationFault<T> : KnownFault
    {
        public ValidationFault()
        {
            Entities = new List<T>();
        }

        [DataMember]
        public List<T> Entities { get; set; }

        /// <summary>The failed rules, one a line; null when there is no such list.</summary>
        [DataMember]
        public string ValidationErrorSummary { get; set; }
    }
}
