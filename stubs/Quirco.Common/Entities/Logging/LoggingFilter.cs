// Stand-in for the Quirco framework (Quirco.Common): criteria for reading the change log.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quirco.Common.Entities.Logging
{
    [DataContract]
    public class LoggingFilter
    {
        [DataMember]
        public long? SystemId { get; set; }

        [DataMember]
        public string EntityType { get; set; }

        [DataMember]
        public List<string> EntityTypes { get; set; }

        [DataMember]
        public long? EntityId { get; set; }

        [DataMember]
        public string EntityDisplayName { get; set; }

        [DataMember]
        public DateTime? DateFrom { get; set; }

        [DataMember]
        public DateTime? DateTo { get; set; }

        [DataMember]
        public string Author { get; set; }

        [DataMember]
        public int? Skip { get; set; }

        [DataMember]
        public int? Take { get; set; }
    }
}
