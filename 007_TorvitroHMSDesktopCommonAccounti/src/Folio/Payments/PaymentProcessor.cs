/*
 * Base class for payment handlers that save payment transactions on a folio. A caller first passes
 * a processing context to Initialize and then calls Process, which wraps ProcessInternal so that
 * exceptions thrown synchronously go to the caller's error callback. ProcessInternal hands the
 * confirmations and the server task factory to a notifyable operations manager. It sends the
 * response to the Success hook and then to the caller's success callback, and sends failures to
 * Error, which writes a message into the shared context before delegating to the caller. Derived
 * classes override these hooks and PostCorrectionAction, and can print card slips on the
 * workstation's fiscal printer through the same context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Logging;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Operations;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments
{
    public abstract class PaymentProcessor : IPaymentProcessor
    {
        private readonly IModalDialogService _modalDialogService;
        private readonly ITaskManager _taskManager;
        /// <summary>
        /// Set only by Initialize. Error and PrintSlips dereference it, so Initialize must run
        /// before either of them.
        /// </summary>
        private IPaymentProcessingContext _paymentContext;

        protected static readonly ILog Log = LogManager.GetLogger<PaymentProcessor>();

        public bool IsAccessibleOnCurrentMachine { get; set; } = true;

        protected IModalDialogService ModalDialogService { get { return _modalDialogService; } }
        protected IPaymentProcessingContext PaymentContext { get { return _paymentContext; } }

        protected PaymentProcessor(ITaskManager taskManager, IModalDialogService modalDialogService)
        {
            _taskManager = taskManager;
            _modalDialogService = modalDialogService;
        }

        /// <summary>
        /// Each concrete processor supplies the follow-up work after a transaction correction,
        /// using the same success and error callback pattern as Process.
        /// </summary>
        public abstract void PostCorrectionAction<TOwnerViewModel, TOwnerModel>(FolioViewModel<TOwnerViewModel, TOwnerModel> folio, Transaction tran, NotificationContainer<TOwnerModel> confirmations,
            Action<IHasFolio> successCallback, Func<Exception, bool> errorCallback)
            where TOwnerViewModel : Quirco.Common.Mvvm.ViewModels.ViewModel<TOwnerModel>, IFolioOwnerViewModel<FolioViewModel>
            where TOwnerModel : IHasFolio;

        /// <summary>
        /// Overrides should still store the context, because PaymentContext is read later by Error
        /// and PrintSlips.
        /// </summary>
        public virtual void Initialize(IPaymentProcessingContext paymentContext)
        {
            _paymentContext = paymentContext;
        }

        public void Process<TOwnerViewModel, TOwnerModel>(FolioViewModel<TOwnerViewModel, TOwnerModel> folio, PaymentRequest paymentRequest, NotificationContainer<TOwnerModel> confirmations,
            Func<NotificationContainer<TOwnerModel>, Task<FolioOperationResponse>> addPaymentServerTask, Action<FolioOperationResponse> successCallback, Func<Exception, bool> errorCallback)
            where TOwnerViewModel : Quirco.Common.Mvvm.ViewModels.ViewModel<TOwnerModel>, IFolioOwnerViewModel<FolioViewModel>
            where TOwnerModel : IHasFolio
        {
            // Exceptions thrown synchronously by ProcessInternal are passed to errorCallback, and
            // its boolean result is ignored here.
            try
            {
                ProcessInternal(folio, paymentRequest, confirmations, addPaymentServerTask, successCallback, errorCallback);
            }
            catch (Exception ex)
            {
                errorCallback(ex);
            }
        }


        protected virtual void ProcessInternal<TOwnerViewModel, TOwnerModel>(FolioViewModel<TOwnerViewModel, TOwnerModel> folio, PaymentRequest paymentRequest, NotificationContainer<TOwnerModel> confirmations,
            Func<NotificationContainer<TOwnerModel>, Task<FolioOperationResponse>> addPaymentServerTask, Action<FolioOperationResponse> successCallback, Func<Exception, bool> errorCallback)
            where TOwnerViewModel : Quirco.Common.Mvvm.ViewModels.ViewModel<TOwnerModel>, IFolioOwnerViewModel<FolioViewModel>
            where TOwnerModel : IHasFolio
        {
            Log.Info("Сохранение транзакций оплаты на счёте...");

            var manager = new NotifyableOperationsManager<FolioOperationResponse, TOwnerModel>(_taskManager, _modalDialogService);

            // The operation is built inside a lambda, so addPaymentServerTask receives whatever
            // notification container the manager passes as nc, not necessarily the original
            // confirmations.
            manager.ExecuteConfirmableOperation(confirmations, nc =>
                new Operation<FolioOperationResponse>(
                    "Add transactions".Loc(),
                    addPaymentServerTask(nc),
                    true),
                new Action<FolioOperationResponse>((a) =>
                {
                    Log.Info("Транзакции оплаты успешно сохранены");

                    // Success runs before successCallback, so any subclass handling of the saved
                    // model and affected transactions is finished before the caller is notified.
                    Success(a.Model, a.AffectedTransactions);

                    successCallback?.Invoke(a);


                }),
                ex =>
                {
                    Log.Error("Ошибка при сохранении транзакций оплаты", ex);

                    // The boolean from Error, and so from the caller's errorCallback, is returned
                    // to the manager.
                    return Error(ex, errorCallback);
                });
        }


        protected virtual bool Error(Exception ex, Func<Exception, bool> errorCallback)
        {
            // For example, an exception with message "Timeout" sets the context message to the
            // localized "Error" text followed by ": Timeout".
            PaymentContext.Message = "Error".Loc() + ": " + ex.Message;

            return errorCallback(ex);
        }

        /// <summary>
        /// Empty by default; derived processors override it to act on the saved model and the
        /// transactions the server reported as affected.
        /// </summary>
        protected virtual void Success<TOwnerModel>(TOwnerModel model, Transaction[] tranList)
            where TOwnerModel : IHasFolio
        {
        }

        #region Printing stuff

        /// <summary>
        /// A null or empty Checks list only logs a warning. Printing failures are caught and shown
        /// as a red notification instead of propagating, because the payment itself has already
        /// succeeded.
        /// </summary>
        protected void ProcessPrintSlips(long? transactionCodeId, Quirco.Common.DeviceIntergration.CreditCard.CardAuthorizationResult result, FolioViewModel folioViewModel)
        {
            Log.Info("Looking for slip-checks...");

            if (result.Checks != null && result.Checks.Any())
            {
                try
                {
                    PrintSlips(folioViewModel.Model, result.Checks, transactionCodeId);
                }
                catch (Exception ex)
                {
                    Log.Warn("Error while slips printing", ex);

                    folioViewModel.Context.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Error_Red,
                                                                     "Error printing slip".Loc(),
                                                                     "Payment was successful but error occured on slip printing, retry printing later".Loc(),
                                                                     ex.Message,
                                                                     true);
                }
            }
            else
                Log.Warn("No slips found");
        }

        protected void PrintSlips(Torvitro.HMS.Entities.Folio folio, List<string> checks, long? transactionCodeId = null)
        {
            Log.Info($"Printing {checks.Count} slip(s)...");

            // The current workstation picks the printer from the folio and the optional
            // transaction code. When it returns none, nothing is printed and no error is raised.
            var fiscalPrinter = PaymentContext.CurrentWorkstation.SelectFiscalPrinter(folio, transactionCodeId);

            if (fiscalPrinter != null)
            {
                // Slips print in list order with one PrintText call each, and an exception from
                // any call stops the rest.
                for (int i = 0; i < checks.Count; i++)
                {
                    Log.Info($"Printing slip {i} of {checks.Count}...");

                    fiscalPrinter.PrintText(checks[i]);
                }
            }
        }

        #endregion
    }
}
