// Stand-in for the Quirco reporting library: a named parameter of a report definition.
using System.Runtime.Serialization;

namespace Quirco.Common.Reporting
{
    [DataContract]
    public class ReportParameterDefinition
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
