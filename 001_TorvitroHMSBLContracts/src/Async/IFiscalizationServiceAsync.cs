/*
 * Awaitable client calls for the fiscalization queue: read one item in detail, read a filtered set
 * of items and retry items by id. It also has three operations that take a FiscalizationRequest
 * and answer with a FiscalizationQueue entity. Each call reaches its IFiscalizationService
 * operation through its Action string.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Folio;

namespace Torvitro.HMS.BL.Contracts.Async
{
    [ServiceContract]
    public interface IFiscalizationServiceAsync : IFiscalizationService
    {
        [OperationContract(Action = "http://jalbebex.com/IFiscalizationService/GetQueueItemDetailed", ReplyAction = "http://jalbebex.com/IFiscalizationService/GetQueueItemDetailedResponse")]
        Task<Torvitro.HMS.Entities.FiscalizationQueue> GetQueueItemDetailedAsync(long queueItemId);

        [OperationContract(Action = "http://jalbebex.com/IFiscalizationService/GetQueueItems", ReplyAction = "http://jalbebex.com/IFiscalizationService/GetQueueItemsResponse")]
        Task<FiscalizationQueueResponse> GetQueueItemsAsync(FiscalizationQueueFilter filter);

        /// <summary>
        /// Several items go in one call as an array of ids. workstationId is nullable, so the call
        /// can be made without naming a workstation.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IFiscalizationService/Retry", ReplyAction = "http://jalbebex.com/IFiscalizationService/RetryResponse")]
        Task RetryAsync(long[] queueItemsIds, long? workstationId);

        /// <summary>
        /// This and the next two calls share one request type and one result type, so passing a
        /// request to the wrong method still compiles. Only the Action decides which server
        /// operation receives it.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IFiscalizationService/StartProcessing", ReplyAction = "http://jalbebex.com/IFiscalizationService/StartProcessingResponse")]
        Task<Torvitro.HMS.Entities.FiscalizationQueue> StartProcessingAsync(FiscalizationRequest request);

        [OperationContract(Action = "http://jalbebex.com/IFiscalizationService/FiscalizationSuccess", ReplyAction = "http://jalbebex.com/IFiscalizationService/FiscalizationSuccessResponse")]
        Task<Torvitro.HMS.Entities.FiscalizationQueue> FiscalizationSuccessAsync(FiscalizationRequest request);

        [OperationContract(Action = "http://jalbebex.com/IFiscalizationService/FiscalizationError", ReplyAction = "http://jalbebex.com/IFiscalizationService/FiscalizationErrorResponse")]
        Task<Torvitro.HMS.Entities.FiscalizationQueue> FiscalizationErrorAsync(FiscalizationRequest request);
    }
}
