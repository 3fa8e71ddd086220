// Stand-in for the Quirco reporting library: builds reports from their definitions.
using System.Collections.Generic;

namespace Quirco.Common.Reporting
{
    public interface IReportFactory
    {
        IReport CreateReport(string reportUri, Dictionary<string, object> parameters, Dictionary<string, object> data, Dictionary<string, object> businessObjects = null, bool serverSide = false);

        ReportDefinition GetReportDefinition(string reportUri);
    }
}
