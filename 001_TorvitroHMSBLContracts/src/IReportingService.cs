using System.ServiceModel;
using Torvitro.HMS.BL.Contracts.Reporting;
using Quirco.Common.Infrastructure.WCF;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts
{
    /// <summary>
    /// Builds reports on the server; Async/IReportingServiceAsync repeats the operation with the
    /// same Action.
    /// </summary>
    [ServiceContract(Namespace = "http://services.example")]
    [FaultContractBehavior]
    public interface IReportingService
    {
        [OperationContract(Action = "http://services.example/IReportingService/BuildReport", ReplyAction = "http://services.example/IReportingService/BuildReportResponse")]
        [LogOperation]
        byte[] BuildReport(ReportRenderRequest reportRenderRequest);
    }
}
