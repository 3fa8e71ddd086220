// Stand-in for the Quirco reporting library: description of a report and its parameters.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quirco.Common.Reporting
{
    [DataContract]
    public class ReportDefinition
    {
        [DataMember]
        public string Uri { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<ReportParameterDefinition> Parameters { get; set; } = new List<ReportParameterDefinition>();

        /// <summary>
        /// Assembly-qualified name of the view model that builds the report's data; empty for the
        /// form's default one.
        /// </summary>
        [DataMember]
        public string ViewModelType { get; set; }
    }
}
