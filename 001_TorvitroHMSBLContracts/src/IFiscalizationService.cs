/*
 * WCF contract for a fiscalization queue: filtered listing, retrying items, and reporting a
 * per-item sequence of start, then success or error. Each step of that sequence takes a
 * FiscalizationRequest and returns a FiscalizationQueue item.
 */
using System.ServiceModel;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure.WCF;
using Quirco.Common.Infrastructure.WCF.Logging;
using Torvitro.HMS.BL.Contracts.Folio;

namespace Torvitro.HMS.BL.Contracts
{
    [ServiceContract(Namespace = "http://jalbebex.com")]
    [FaultContractBehavior]
    public interface IFiscalizationService
    {
        /// <summary>
        /// This method has no OperationContract attribute, so WCF does not expose it to remote
        /// clients.
        /// </summary>
        FiscalizationQueue GetQueueItemDetailed(long queueItemId);
        
        [OperationContract]
        [LogOperation]
        FiscalizationQueueResponse GetQueueItems(FiscalizationQueueFilter filter);
        
        /// <summary>
        /// workstationId is nullable, so a retry can be requested without naming a workstation.
        /// </summary>
        [OperationContract]
        [LogOperation]
        void Retry(long[] queueItemsIds, long? workstationId);

        [OperationContract]
        [LogOperation]
        FiscalizationQueue StartProcessing(FiscalizationRequest request);
        
        [OperationContract]
        [LogOperation]
        FiscalizationQueue FiscalizationSuccess(FiscalizationRequest request);
        
        [OperationContract]
        [LogOperation]
        FiscalizationQueue FiscalizationError(FiscalizationRequest request);
    }
}
