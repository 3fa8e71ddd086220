// Stand-in for the Quirco reporting library: gives report definitions and template files by
// report address.
using System.ServiceModel;

namespace Quirco.Common.Reporting
{
    [ServiceContract(Namespace = "http://services.example")]
    public interface IReportDefinitionProvider
    {
        [OperationContract]
        ReportDefinition GetReportDefinition(string reportUri);

        [OperationContract]
        byte[] GetReportFile(string reportUri);
    }
}
