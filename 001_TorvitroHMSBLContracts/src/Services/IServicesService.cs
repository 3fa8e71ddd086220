/*
 * WCF contract in which every operation takes its payload wrapped in FolioServiceRequest: adding
 * and deleting answer with a FolioOperationResponse, while refreshing hands back an
 * AddServiceRequest.
 */
using System.ServiceModel;
using Torvitro.HMS.BL.Contracts.Folio;
using Quirco.Common.Infrastructure.WCF;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts.Services
{
    /// <summary>
    /// Adds, refreshes and deletes service items on a folio owner; IFolioService exposes these on
    /// its endpoint and Async/IFolioServiceAsync repeats them with the same Action.
    /// </summary>
    [ServiceContract(Namespace = "http://vendor.example")]
    [FaultContractBehavior]
    public interface IServicesService
    {
        /// <summary>
        /// Action and ReplyAction are the message names WCF dispatches on, so changing one here
        /// without the matching async twin stops those calls from reaching this operation.
        /// </summary>
        [OperationContract(Action = "http://vendor.example/IServicesService/AddServiceItem", ReplyAction = "http://vendor.example/IServicesService/AddServiceItemResponse")]
        [LogOperation]
        FolioOperationResponse AddServiceItem(FolioServiceRequest<AddServiceRequest> addRequest);

        /// <summary>
        /// Returns an add request rather than a folio response, so its result has the shape
        /// AddServiceItem accepts once wrapped again in FolioServiceRequest.
        /// </summary>
        [OperationContract(Action = "http://vendor.example/IServicesService/RefreshServiceItem", ReplyAction = "http://vendor.example/IServicesService/RefreshServiceItemResponse")]
        [LogOperation]
        AddServiceRequest RefreshServiceItem(FolioServiceRequest<AddServiceRequest> refreshRequest);

        /// <summary>
        /// Takes a DeleteServiceRequest payload in the same wrapper and answers like
        /// AddServiceItem.
        /// </summary>
        [OperationContract(Action = "http://vendor.example/IServicesService/DeleteServiceItem", ReplyAction = "http://vendor.example/IServicesService/DeleteServiceItemResponse")]
        [LogOperation]
        FolioOperationResponse DeleteServiceItem(FolioServiceRequest<DeleteServiceRequest> deleteRequest);
    }
}
