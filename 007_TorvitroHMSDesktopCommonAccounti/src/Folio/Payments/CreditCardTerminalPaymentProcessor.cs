/*
 * Processes a folio payment through a card terminal, wrapped in the base payment flow. Before the
 * flow starts, it checks that the workstation has terminals, adds two already-confirmed
 * notifications and seeds a CreditCardOperation in state Created. The callback handed to the base
 * flow receives the payment response. It authorizes on the terminal, suspends the terminal
 * transaction on success, records the operation on the server and then commits. If a step throws,
 * it rolls back a successful authorization, records a failed operation and rethrows as
 * BusinessLogicException. The _cardAuthResult field carries the latest terminal result from that
 * callback to the Error override. Post-correction work runs a correction processor and saves any
 * card operations it produces.
 */
using System;
using System.Linq;
using Common.Logging;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ExternalDevices;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.DeviceIntergration;
using Quirco.Common.DeviceIntergration.CreditCard;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Exceptions;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments
{
    public class CreditCardTerminalPaymentProcessor : PaymentProcessor
    {
        /// <summary>
        /// Reset to null at the start of every authorization callback. The outer catch and the
        /// Error override use it to tell whether the terminal returned a result.
        /// </summary>
        private CardAuthorizationResult _cardAuthResult;

        public CreditCardTerminalPaymentProcessor(ITaskManager taskManager, IModalDialogService modalDialogService)
            : base(taskManager, modalDialogService)
        {

        }

        /// <summary>
        /// Throws immediately when no terminal is configured, so nothing is added to the
        /// confirmations or sent anywhere in that case.
        /// </summary>
        protected override void ProcessInternal<TOwnerViewModel, TOwnerModel>(FolioViewModel<TOwnerViewModel, TOwnerModel> folio, PaymentRequest paymentRequest, NotificationContainer<TOwnerModel> confirmations, Func<NotificationContainer<TOwnerModel>, System.Threading.Tasks.Task<Torvitro.HMS.BL.Contracts.Folio.FolioOperationResponse>> addPaymentServerTask, Action<Torvitro.HMS.BL.Contracts.Folio.FolioOperationResponse> successCallback, Func<Exception, bool> errorCallback)
        {
            if (PaymentContext.CurrentWorkstation.HasCreditCardTerminals == false)
            {
                throw new BusinessLogicException(
                        SimpleLocalizerMixin.Loc("CC payment"),
                        SimpleLocalizerMixin.Loc("CC terminal is not setup")
                    );
            }

            CreditCardProcessor processor = new CreditCardProcessor(base.PaymentContext);

            // Both notifications are added as already confirmed to the same container that is
            // later passed with every RecordCreditCardOperation call.
            confirmations.Items.Add(
                Quirco.Common.Infrastructure.Confirmations.Notification.GetConfirmedNotification(
                    Torvitro.HMS.BL.Contracts.Folio.FolioServiceConfirmationType.ProcessingCreditCard
                    )
                );
            confirmations.Items.Add(
                Quirco.Common.Infrastructure.Confirmations.Notification.GetConfirmedNotification(
                    Torvitro.HMS.BL.Contracts.Folio.FolioServiceConfirmationType.RegisterCreditCardOperation
                    )
                );

            // This terminal instance is also used for SuspendTransaction, CommitTransaction and
            // RollbackTransaction. These calls must reach the device that authorized the payment.
            var creditCardTerminal = PaymentContext.CurrentWorkstation.GetTerminal(paymentRequest.TransactionCodeId);
            // The seeded OperationType is later passed as the previous operation type to
            // AuthorizeCreditCardOperation.
            paymentRequest.CreditCardOperation = new CreditCardOperation()
            {
                Message = "Processing started",
                State = ExternalDeviceOperationState.Created,
                OperationType = processor.GetCardOperationType(paymentRequest.LocalCurrencyAmount, paymentRequest.AcquiringOperation, paymentRequest.PreauthorizationReferenceNumber),
                ExternalDeviceId = creditCardTerminal.DeviceDescription.Id
            };

            base.ProcessInternal(folio, paymentRequest, confirmations, addPaymentServerTask,
                (payment) =>
                {
                    // Runs with the payment response from the base flow. Its affected transactions
                    // supply the invoice number and any server-side card operation.
                    Log.Info("AuthorizeCreditCardOperation started...");

                    Torvitro.HMS.BL.Contracts.Folio.FolioOperationResponse response = null;
                    // Cleared so that the outer catch builds a Fail record when authorization
                    // itself throws, instead of reusing a result from an earlier payment.
                    _cardAuthResult = null;

                    try
                    {
                        // No auth code or external transaction id is sent. The invoice number
                        // comes from the first affected transaction's invoice and stays null when
                        // any link in that chain is missing.
                        _cardAuthResult = processor.AuthorizeCreditCardOperation(folio.Model, paymentRequest.TransactionCodeId,
                                                                                  paymentRequest.LocalCurrencyAmount,
                                                                                  paymentRequest.AcquiringOperation,
                                                                                  paymentRequest.CreditCardOperation.OperationType,
                                                                                  null, null,
                                                                                  paymentRequest.PreauthorizationReferenceNumber,
                                                                                  new ExtraAuthorizeCreditCardOperationParams()
                                                                                  {
                                                                                      InvoiceNumber = payment.AffectedTransactions?.FirstOrDefault()?.Invoice?.GenericNo,
                                                                                      PaymentTransactionId = paymentRequest.TransactionUniqueId
                                                                                  }
                                                                                  );

                        Log.Info(String.Format("AuthorizeCreditCardOperation result is {0}", _cardAuthResult.State));

                        try
                        {
                            // Only a successful authorization is suspended. The suspended result
                            // replaces the authorization result for the rest of the flow.
                            if (_cardAuthResult.IsSuccess)
                            {
                                Log.Info("SuspendTransaction...");
                                _cardAuthResult = creditCardTerminal.SuspendTransaction(_cardAuthResult);
                            }

                            // Prefers the operation the server already attached to the first
                            // affected transaction, falling back to the seeded one. The request is
                            // then pointed at whichever is used.
                            var cc = payment.AffectedTransactions?.FirstOrDefault()?.CreditCardOperations?.FirstOrDefault() ?? paymentRequest.CreditCardOperation;
                            if (cc != null)
                            {
                                Log.Info("Updating credit card operation...");

                                paymentRequest.CreditCardOperation = cc;
                                processor.UpdateCreditCardOperation(_cardAuthResult, cc);
                            }

                            Log.Info("Registering CreditCardOperation on server...");
                            // Once this returns, response is non-null. The outer catch reads that
                            // as the server already holding the operation, so it updates the
                            // stored record instead of building a new one.
                            response =
                                HandleResponse(
                                    folio.FolioService.RecordCreditCardOperation(
                                        new FolioServiceRequestWithContainer<System.Collections.Generic.List<CreditCardOperation>>(
                                            folio.Owner.PropertyId,
                                            payment.Model,
                                            new System.Collections.Generic.List<CreditCardOperation> { cc },
                                            confirmations)),
                                    folio,
                                    payment);
                            Log.Info("Registering CreditCardOperation on server finished");

                            // The commit comes only after the server has recorded the operation.
                            // The Succeeded state set on cc afterwards is local; the server keeps
                            // the state mapped by UpdateCreditCardOperation.
                            if (_cardAuthResult.IsSuccess)
                            {
                                Log.Info("CommitTransaction...");
                                _cardAuthResult = creditCardTerminal.CommitTransaction(_cardAuthResult);
                                if (cc != null)
                                {
                                    cc.State = ExternalDeviceOperationState.Succeeded;
                                }
                            }


                        }
                        catch (Exception localexception)
                        {
                            // Rollback happens only when the terminal had approved, so a declined
                            // authorization is not rolled back. The exception is rethrown to the
                            // outer catch, which records the failure.
                            Log.Error("Error processing payment", localexception);
                            if (_cardAuthResult.IsSuccess)
                            {
                                _cardAuthResult = creditCardTerminal.RollbackTransaction(_cardAuthResult);
                                this.PaymentContext.Message = localexception.Message;
                            }

                            throw;
                        }

                        // A decline with no exception leaves the terminal's message in the context
                        // and continues to slip printing and the error callback below.
                        if (_cardAuthResult.IsSuccess)
                        {
                            this.PaymentContext.Message = null;
                        }
                        else
                        {
                            this.PaymentContext.Message = _cardAuthResult.Message;
                        }
                    }
                    catch (Exception e)
                    {
                        // Catches every exception, including those from authorization, so a
                        // failure is always recorded before the user-facing exception is thrown.
                        Log.Error("Got exception in CreditCardTerminalPaymentProcessor.ProcessInternal", e);
                        CreditCardOperation operation;
                        if (response != null) // Ошибка на сервере, но обнвновим операцию по кредитной карте
                        {
                            // Looks the operation up among the transactions of the model refreshed
                            // by HandleResponse, including corrections. It falls back to the
                            // seeded operation, and the one found is marked Fail with the
                            // exception message.
                            operation = payment.AffectedTransactions.Select(pt => folio.Model.AllTransactions(includeCorrections: true).FirstOrDefault(t => t.Equals(pt))).FirstOrDefault()?.CreditCardOperations?.FirstOrDefault() ?? paymentRequest.CreditCardOperation;
                            operation.State = ExternalDeviceOperationState.Fail;
                            operation.Message = e.Message;
                        }
                        else // Ошибка на клиенте
                        {
                            // Without a server response, a new operation is built from the last
                            // terminal result and recorded. If authorization itself threw,
                            // there is no result and the operation is marked Fail.
                            operation = new CreditCardOperation();
                            if (_cardAuthResult != null)
                            {
                                processor.UpdateCreditCardOperation(_cardAuthResult, operation);
                            }
                            else
                            {
                                operation.State = ExternalDeviceOperationState.Fail;
                                operation.Message = e.Message;
                            }
                        }

                        // If this second recording throws, its exception replaces the
                        // BusinessLogicException below.
                        HandleResponse(
                            folio.FolioService.RecordCreditCardOperation(
                                new FolioServiceRequestWithContainer<System.Collections.Generic.List<CreditCardOperation>>(
                                        folio.Owner.PropertyId,
                                        payment.Model,
                                        new System.Collections.Generic.List<CreditCardOperation> { operation },
                                        confirmations)),
                            folio,
                            payment);

                        throw new BusinessLogicException(SimpleLocalizerMixin.Loc("CC payment"), e.Message);
                    }

                    // Reached only without an exception, so slips are printed for both approvals
                    // and declines that returned checks.
                    ProcessPrintSlips(paymentRequest.TransactionCodeId, _cardAuthResult, folio);

                    if (_cardAuthResult.IsSuccess)
                    {
                        successCallback(payment);
                    }
                    else
                    {
                        errorCallback(new Exception(_cardAuthResult.Message));
                    }
                },
                errorCallback);
        }

        /// <summary>
        /// Pushes the server's model to the folio owner and the payment response. Each affected
        /// transaction is replaced by its Equals match in the new folio, including corrections, and
        /// a transaction with no match becomes null. The server response is returned unchanged.
        /// </summary>
        private FolioOperationResponse HandleResponse<TOwnerViewModel, TOwnerModel>(FolioOperationResponse creditCardResponse, FolioViewModel<TOwnerViewModel, TOwnerModel> folio, FolioOperationResponse payment)
            where TOwnerViewModel : ViewModel<TOwnerModel>, IFolioOwnerViewModel<FolioViewModel>
            where TOwnerModel : IHasFolio
        {
            folio.Owner.UpdateModel(creditCardResponse.Model);
            payment.Model = creditCardResponse.Model;
            payment.AffectedTransactions = payment.AffectedTransactions
                .Select(
                    pt =>
                        creditCardResponse.Model.Folio.AllTransactions(true).FirstOrDefault(t => t.Equals(pt))
                )
                .ToArray();
            return creditCardResponse;
        }

        /// <summary>
        /// The correction processor runs synchronously first. When it produces card operations,
        /// they are saved through a confirmable operation, the folio is marked changed and the
        /// saved model goes to successCallback. Otherwise successCallback gets the owner's current
        /// model at once.
        /// </summary>
        public override void PostCorrectionAction<TOwnerViewModel, TOwnerModel>(FolioViewModel<TOwnerViewModel, TOwnerModel> folio, Transaction tran, NotificationContainer<TOwnerModel> confirmations, Action<IHasFolio> successCallback, Func<Exception, bool> errorCallback)
        {
            var processor = new CreditCardCorrectionProcessor<TOwnerModel>(PaymentContext, folio.Context, folio, new[] { tran }.ToList(), confirmations);
            processor.Process();

            if (processor.CreditCardOperations.Any())
            {
                new NotifyableOperationsManager<FolioOperationResponse, TOwnerModel>(folio.Context.TaskManager, folio.Context.ModalDialogService, null, null)
                    .ExecuteConfirmableOperation(
                        processor.Confirmations,
                        nc => new Operation<FolioOperationResponse>(SimpleLocalizerMixin.Loc("Saving the information from processing"), new System.Threading.Tasks.Task<FolioOperationResponse>(() => folio.FolioService.RecordCreditCardOperation(new FolioServiceRequestWithContainer<System.Collections.Generic.List<CreditCardOperation>>(folio.Owner.PropertyId, folio.Owner.Model, processor.CreditCardOperations, nc))), true),
                        (a) =>
                        {
                            folio.HasChanges = true;
                            successCallback(a.Model);
                        },
                        errorCallback);
            }
            else
            {
                successCallback(folio.Owner.Model);
            }
        }

        /// <summary>
        /// Logs the amount and auth code of the latest terminal result, when there is one, before
        /// delegating to the base error handling. Its return value is passed through.
        /// </summary>
        protected override bool Error(Exception ex, Func<Exception, bool> errorCallback)
        {
            if (_cardAuthResult != null)
            {
                PaymentProcessor.Log.WarnFormat("CreditCardTerminal Error - Amount: {0}, AuthCode: {1}", _cardAuthResult.Amount, _cardAuthResult.AuthCode);
            }
            return base.Error(ex, errorCallback);
        }

        /// <summary>
        /// The processor is offered only on workstations that report credit card terminals.
        /// ProcessInternal repeats that check when a payment starts.
        /// </summary>
        public override void Initialize(IPaymentProcessingContext paymentContext)
        {
            base.Initialize(paymentContext);
            this.IsAccessibleOnCurrentMachine = paymentContext.CurrentWorkstation.HasCreditCardTerminals;
        }
    }
}
