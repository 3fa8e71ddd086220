/*
 * Runs a card-terminal payment around the base payment flow, recording each card operation on the
 * folio server between the terminal's suspend and commit. Before the base flow starts, it adds
 * pre-confirmed notifications and attaches an initial CreditCardOperation to the request. The
 * callback handed to base.ProcessInternal then authorizes on the terminal, suspends, records the
 * operation, and commits, or rolls back if that step throws. On any failure it records a failed
 * operation and throws BusinessLogicException. _cardAuthResult is shared between that callback and
 * the Error override, which logs its amount and auth code.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.DeviceIntergration.CreditCard;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Exceptions;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Torvitro.HMS.Desktop.Infrastructure.ExternalDevices;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.UCSPayments
{
    /// <summary>
    /// Payment processor for card terminals, available only on workstations that have one.
    /// </summary>
    public class UCSCreditCardTerminalPaymentProcessor : PaymentProcessor
    {
        /// <summary>
        /// Result of the latest terminal call; reset at the start of each callback run and read by
        /// Error for logging.
        /// </summary>
        private CardAuthorizationResult _cardAuthResult;

        public UCSCreditCardTerminalPaymentProcessor(ITaskManager taskManager, IModalDialogService modalDialogService) :
            base(taskManager, modalDialogService) { }

        protected override void ProcessInternal<TOwnerViewModel, TOwnerModel>(FolioViewModel<TOwnerViewModel, TOwnerModel> folio, PaymentRequest paymentRequest, NotificationContainer<TOwnerModel> confirmations, Func<NotificationContainer<TOwnerModel>, Task<FolioOperationResponse>> addPaymentServerTask, Action<FolioOperationResponse> successCallback, Func<System.Exception, bool> errorCallback)
        {
            // Checked again here even though Initialize already ties availability to the same
            // flag.
            if (!this.PaymentContext.CurrentWorkstation.HasCreditCardTerminals)
                throw new BusinessLogicException("CC payment".Loc(), "CC terminal is not setup".Loc());

            var processor = new UCSCreditCardProcessor(this.PaymentContext);

            // Both are added already confirmed to the container that is passed to
            // base.ProcessInternal and to every RecordCreditCardOperation call below.
            confirmations.Items.Add(Notification.GetConfirmedNotification(FolioServiceConfirmationType.DoNotShowErrors));
            confirmations.Items.Add(Notification.GetConfirmedNotification(FolioServiceConfirmationType.DoNotLogTransaction));

            var currentCreditCardTerminal = this.PaymentContext.CurrentWorkstation.GetTerminal();

            // The type computed here from amount, acquiring operation and preauthorization
            // reference is later passed to AuthorizeCreditCardOperation as its previous operation
            // type, and that choice decides whether a preauthorization is consumed or a new charge
            // is made.
            paymentRequest.CreditCardOperation = new CreditCardOperation
            {
                Message = "Processing started",
                State = ExternalDeviceOperationState.Initial,
                OperationType = processor.GetCardOperationType(paymentRequest.LocalCurrencyAmount, paymentRequest.AcquiringOperation, paymentRequest.PreauthorizationReferenceNumber),
                ExternalDeviceId = currentCreditCardTerminal.DeviceDescription.Id
            };

            base.ProcessInternal(folio, paymentRequest, confirmations, addPaymentServerTask, payment =>
            {
                FolioOperationResponse creditCardResponse = null;
                // Cleared so that the catch block and Error never see a result from an earlier
                // attempt.
                _cardAuthResult = null;

                try
                {
                    _cardAuthResult = processor.AuthorizeCreditCardOperation(folio.Model, paymentRequest.TransactionCodeId, paymentRequest.LocalCurrencyAmount, paymentRequest.AcquiringOperation, paymentRequest.CreditCardOperation.OperationType, authCode: paymentRequest.AuthCode, preauthorizationReferenceNumber: paymentRequest.PreauthorizationReferenceNumber);

                    try
                    {
                        // The terminal transaction is only suspended here; it is committed after
                        // the server has stored the operation, or rolled back if storing throws.
                        if (_cardAuthResult.IsSuccess)
                            _cardAuthResult = currentCreditCardTerminal.SuspendTransaction(_cardAuthResult);

                        Log.Info(String.Format("AuthrizeCreditCardOperation result is {0}", _cardAuthResult.State));

                        // Without an affected transaction or a card operation on it, the operation
                        // sent with the payment is recorded.
                        CreditCardOperation creditCardOperation = payment.AffectedTransactions?.FirstOrDefault()?.CreditCardOperations?.FirstOrDefault() ?? paymentRequest.CreditCardOperation;
                        if (creditCardOperation != null)
                        {
                            // The request then points at the operation that will be stored, so the
                            // catch block falls back to the same object.
                            paymentRequest.CreditCardOperation = creditCardOperation;
                            processor.UpdateCreditCardOperation(_cardAuthResult, creditCardOperation);
                        }


                        Log.Info("Registering CreditCardOperation on server...");
                        // HandleResponse swaps in the returned model and remaps
                        // payment.AffectedTransactions, so later lookups use the server's copies.
                        creditCardResponse =
                            HandleResponse(folio.FolioService.RecordCreditCardOperation(new FolioServiceRequestWithContainer<List<CreditCardOperation>
                                >(folio.Owner.PropertyId, payment.Model, new List<CreditCardOperation> { creditCardOperation }, confirmations)), folio, payment);


                        if (_cardAuthResult.IsSuccess)
                            _cardAuthResult = currentCreditCardTerminal.CommitTransaction(_cardAuthResult);
                    }
                    catch (Exception exception)
                    {
                        // Only a successful authorization holds a suspended transaction to roll
                        // back; the rethrow reaches the outer catch either way.
                        if (_cardAuthResult.IsSuccess)
                        {
                            _cardAuthResult = currentCreditCardTerminal.RollbackTransaction(_cardAuthResult);

                            this.PaymentContext.Message = exception.Message;
                        }


                        throw;
                    }

                    // Slips are printed in both cases, but on failure only after errorCallback has
                    // run.
                    if (_cardAuthResult.IsSuccess)
                    {
                        PaymentContext.Message = null;
                        ProcessPrintSlips(paymentRequest.TransactionCodeId, _cardAuthResult, folio);
                        successCallback(payment);
                    }
                    else
                    {
                        PaymentContext.Message = _cardAuthResult.Message;
                        errorCallback(new System.Exception(_cardAuthResult.Message));

                        ProcessPrintSlips(paymentRequest.TransactionCodeId, _cardAuthResult, folio);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Got exception in CreditCardTerminalPaymentProcessor.ProcessInternal", ex);
                    CreditCardOperation errorOperation;
                    // A non-null response means an operation was already stored, so that stored
                    // operation is marked Failed rather than a new one being created.
                    if (creditCardResponse != null)
                    {
                        // Each affected transaction is matched by Equals against the folio's
                        // current transactions; the first match's first card operation is used,
                        // falling back to the request's operation.
                        errorOperation = payment.AffectedTransactions.Select(pt => folio.Model.AllTransactions().FirstOrDefault(t => t.Equals(pt))).FirstOrDefault()?.CreditCardOperations?.FirstOrDefault() ?? paymentRequest.CreditCardOperation;
                        errorOperation.State = ExternalDeviceOperationState.Failed;
                        errorOperation.Message = ex.Message;
                    }
                    else
                    {
                        // Nothing was recorded yet, so a fresh operation is built from whatever
                        // the terminal returned; if authorization itself threw, there is no
                        // result and the operation is marked Failed.
                        errorOperation = new CreditCardOperation();
                        if (_cardAuthResult != null)
                        {
                            processor.UpdateCreditCardOperation(_cardAuthResult, errorOperation);
                        }
                        else
                        {
                            errorOperation.State = ExternalDeviceOperationState.Failed;
                            errorOperation.Message = ex.Message;
                        }
                    }
                    // If this recording throws, that exception leaves the callback instead of the
                    // BusinessLogicException below.
                    HandleResponse(folio.FolioService.RecordCreditCardOperation(new FolioServiceRequestWithContainer<List<CreditCardOperation>>(folio.Owner.PropertyId, payment.Model, new List<CreditCardOperation> { errorOperation }, confirmations)), folio, payment);

                    throw new BusinessLogicException("CC payment".Loc(), ex.Message);
                }
            }, errorCallback);
        }

        /// <summary>
        /// Pushes the server's updated model into the folio owner and the payment response, then
        /// returns the response unchanged. Affected transactions are replaced by the matching
        /// instances from the new folio; a transaction with no match becomes a null entry.
        /// </summary>
        private FolioOperationResponse HandleResponse<TOwnerViewModel, TOwnerModel>(FolioOperationResponse creditCardResponse,
            FolioViewModel<TOwnerViewModel, TOwnerModel> folio, FolioOperationResponse payment)
            where TOwnerViewModel : ViewModel<TOwnerModel>, IFolioOwnerViewModel<FolioViewModel>
            where TOwnerModel : IHasFolio
        {
            //updating each cc operations with transactions copies from this operation
            folio.Owner.UpdateModel(creditCardResponse.Model);
            payment.Model = creditCardResponse.Model;
            payment.AffectedTransactions = payment.AffectedTransactions.Select(pt => creditCardResponse.Model.Folio.AllTransactions().FirstOrDefault(t => t.Equals(pt))).ToArray();
            return creditCardResponse;
        }

        /// <summary>
        /// Runs the correction processor for the single transaction. Only if it produced card
        /// operations are they saved through a confirmable server operation with progress, which
        /// marks the folio changed and passes back the returned model. Otherwise successCallback
        /// receives the owner's current model without a server call.
        /// </summary>
        public override void PostCorrectionAction<TOwnerViewModel, TOwnerModel>(FolioViewModel<TOwnerViewModel, TOwnerModel> folio, Transaction tran, NotificationContainer<TOwnerModel> confirmations, Action<IHasFolio> successCallback, Func<System.Exception, bool> errorCallback)
        {
            var processor = new UCSCreditCardCorrectionProcessor<TOwnerModel>(this.PaymentContext, folio.Context, folio, new List<Transaction> {tran}, confirmations);
            processor.Process();

            if (processor.CreditCardOperations.Any())
                new NotifyableOperationsManager<FolioOperationResponse, TOwnerModel>(
                folio.Context.TaskManager, folio.Context.ModalDialogService).ExecuteConfirmableOperation(processor.Confirmations,
                nc => new Operation<FolioOperationResponse>
                (
                    "Saving the information from processing".Loc(),
                    new System.Threading.Tasks.Task<Torvitro.HMS.BL.Contracts.Folio.FolioOperationResponse>(
                        () => folio.FolioService.RecordCreditCardOperation(new FolioServiceRequestWithContainer<List<CreditCardOperation>>(folio.Owner.PropertyId, folio.Owner.Model, processor.CreditCardOperations, nc))),
                    hasProgress: true
                ),
                response =>
                {
                    folio.HasChanges = true;

                    successCallback(response.Model);
                },
                errorCallback);
            else
                successCallback(folio.Owner.Model);
        }

        /// <summary>
        /// Adds a warning with the last terminal amount and auth code, when there is one, before
        /// the base error handling runs.
        /// </summary>
        protected override bool Error(System.Exception ex, Func<System.Exception,bool> errorCallback)
        {
            if (_cardAuthResult != null)
                Log.WarnFormat("CreditCardTerminal Error - Amount: {0}, AuthCode: {1}", _cardAuthResult.Amount, _cardAuthResult.AuthCode);

            return base.Error(ex, errorCallback);
        }

        public override void Initialize(IPaymentProcessingContext paymentContext)
        {
            base.Initialize(paymentContext);

            // Availability follows whether the workstation has card terminals; ProcessInternal
            // throws when this flag is false.
            this.IsAccessibleOnCurrentMachine = paymentContext.CurrentWorkstation.HasCreditCardTerminals;
        }
    }
}
