/*
 * Declares an awaitable client view over three report contracts. It inherits all three and adds
 * Task twins whose Actions name the contract prefix for each sync message.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using Quirco.Common.Reporting;
using Torvitro.HMS.BL.Contracts.Reporting;

namespace Torvitro.HMS.BL.Contracts.Async
{

    /// <summary>
    /// Inherits the host IReportingService and both Quirco.Common.Reporting contracts, so one
    /// channel can reach all three.
    /// </summary>
    [ServiceContract()]
    public interface IReportingServiceAsync : IReportingService, Quirco.Common.Reporting.IReportingService, Quirco.Common.Reporting.IReportDefinitionProvider
    {

        /// <summary>
        /// Uses the IReportingService action prefix and returns the rendered report as raw bytes.
        /// </summary>
        [OperationContract(Action = "http://services.example/IReportingService/BuildReport", ReplyAction = "http://services.example/IReportingService/BuildReportResponse")]
        Task<byte[]> BuildReportAsync(ReportRenderRequest reportRenderRequest);

        /// <summary>
        /// Uses the IReportDefinitionProvider prefix and is keyed by a report URI.
        /// </summary>
        [OperationContract(Action = "http://services.example/IReportDefinitionProvider/GetReportDefinition", ReplyAction = "http://services.example/IReportDefinitionProvider/GetReportDefinitionResponse")]
        Task<Quirco.Common.Reporting.ReportDefinition> GetReportDefinitionAsync(string reportUri);

        /// <summary>
        /// Same key and prefix as GetReportDefinitionAsync, but returns the file's raw bytes
        /// instead of a ReportDefinition.
        /// </summary>
        [OperationContract(Action = "http://services.example/IReportDefinitionProvider/GetReportFile", ReplyAction = "http://services.example/IReportDefinitionProvider/GetReportFileResponse")]
        Task<byte[]> GetReportFileAsync(string reportUri);
    }
}
