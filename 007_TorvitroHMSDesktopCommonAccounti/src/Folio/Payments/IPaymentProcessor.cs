/*
 * Declares how a payment of one transaction code is handled: the processor gets the starting
 * screen's context through Initialize, processes payment requests against a folio, and follows up
 * corrections, reporting back only through callbacks.
 */
using System;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments
{
    /// <summary>
    /// Handles a payment of one transaction code and the follow-up of its correction.
    /// </summary>
    public interface IPaymentProcessor
    {
        void Initialize(IPaymentProcessingContext paymentContext);

        /// <summary>
        /// The server call is passed in as a delegate over the confirmations container;
        /// successCallback receives the server's response, and errorCallback returns a bool.
        /// </summary>
        void Process<TOwnerViewModel, TOwnerModel>(FolioViewModel<TOwnerViewModel, TOwnerModel> folio, PaymentRequest paymentRequest, NotificationContainer<TOwnerModel> confirmations,
            Func<NotificationContainer<TOwnerModel>, Task<FolioOperationResponse>> addPaymentServerTask, Action<FolioOperationResponse> successCallback, Func<Exception, bool> errorCallback)
            where TOwnerViewModel : Quirco.Common.Mvvm.ViewModels.ViewModel<TOwnerModel>, IFolioOwnerViewModel<FolioViewModel>
            where TOwnerModel : IHasFolio;

        /// <summary>
        /// Follows a transaction correction; its success callback receives the updated folio holder
        /// (IHasFolio) instead of a server response.
        /// </summary>
        void PostCorrectionAction<TOwnerViewModel, TOwnerModel>(FolioViewModel<TOwnerViewModel, TOwnerModel> folio, Transaction tran, NotificationContainer<TOwnerModel> confirmations,
            Action<IHasFolio> successCallback, Func<Exception, bool> errorCallback)
            where TOwnerViewModel : Quirco.Common.Mvvm.ViewModels.ViewModel<TOwnerModel>, IFolioOwnerViewModel<FolioViewModel>
            where TOwnerModel : IHasFolio;
    }
}
