/*
 * Provides a payment processor with no extra work after a correction: PostCorrectionAction
 * completes at once and never calls the error callback.
 */
using System;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments
{
    public class GeneralPaymentProcessor : PaymentProcessor
    {
        public GeneralPaymentProcessor(ITaskManager taskManager, IModalDialogService modalDialogService)
            : base(taskManager, modalDialogService)
        {

        }

        /// <summary>
        /// Hands the owner's current model to successCallback, so the caller continues as if the
        /// correction step succeeded.
        /// </summary>
        public override void PostCorrectionAction<TOwnerViewModel, TOwnerModel>(FolioViewModel<TOwnerViewModel, TOwnerModel> folio, Transaction tran, NotificationContainer<TOwnerModel> confirmations, Action<IHasFolio> successCallback, Func<Exception, bool> errorCallback)
        {
            successCallback(folio.Owner.Model);
        }

    }
}
