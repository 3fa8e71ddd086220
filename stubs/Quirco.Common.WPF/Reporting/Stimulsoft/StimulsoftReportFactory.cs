// Stand-in for the Quirco Stimulsoft report factory: builds a report from the definition
// provider's template and fills in its parameters.
using System.Collections.Generic;

namespace Quirco.Common.Reporting.Stimulsoft
{
    public class StimulsoftReportFactory : IReportFactory
    {
        private readonly IReportDefinitionProvider _reportDefinitionProvider;

        public StimulsoftReportFactory(IReportDefinitionProvider reportDefinitionProvider)
        {
            _reportDefinitionProvider = reportDefinitionProvider;
        }

        public virtual IReport CreateReport(string reportUri, Dictionary<string, object> parameters, Dictionary<string, object> data, Dictionary<string, object> businessObjects, bool serverSide)
        {
            var report = new StiReportEx
            {
                Template = _reportDefinitionProvider.GetReportFile(reportUri),
                EmailParameters = new EmailReportParameters(parameters)
            };
            InitializeReportParameters(report, parameters ?? new Dictionary<string, object>());
            return report;
        }

        public ReportDefinition GetReportDefinition(string reportUri)
        {
            return _reportDefinitionProvider.GetReportDefinition(reportUri);
        }

        /// <summary>
        /// Copies the caller's parameters into the report variables.
        /// </summary>
        protected virtual void InitializeReportParameters(StiReportEx report, Dictionary<string, object> parameters)
        {
            foreach (var parameter in parameters)
                report.Report[parameter.Key] = parameter.Value;
        }
    }
}
