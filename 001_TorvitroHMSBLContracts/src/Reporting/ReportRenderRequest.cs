using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Reporting
{
    /// <summary>
    /// Asks the server to render the report at Uri with the given parameters.
    /// </summary>
    [DataContract]
    public class ReportRenderRequest
    {
        [DataMember]
        public string Uri { get; set; }

        [DataMember]
        public Dictionary<string, object> ReportParameters { get; set; }
    }
}
