/*
 * Takes card payments through the workstation's credit card terminal and reverses them on
 * correction. ProcessInternal first lets the base class post the payment, then in the success
 * continuation it authorizes on the terminal and suspends that terminal transaction. It then
 * records the card operation on the server, and only after that commits on the terminal. If
 * recording fails, it rolls the terminal transaction back. HandleResponse replaces the folio
 * owner's model with each server reply and remaps the affected transactions into it.
 * _cardAuthResult holds the last terminal result and is shared between the continuation and the
 * Error override, which logs it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
using Torvitro.HMS.Desktop.Infrastructure.Controls;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ExternalDevices;
using Quirco.Common.Entities;
using Quirco.Common.EF;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.Exceptions;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.DeviceIntergration.CreditCard;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.TRPOSPayments
{
    public class TRPOSCreditCardTerminalPaymentProcessor : PaymentProcessor
    {
        /// <summary>
        /// Reset at the start of each continuation; stays null if authorization throws, which the
        /// catch block and Error both check.
        /// </summary>
        private CardAuthorizationResult _cardAuthResult;

        public TRPOSCreditCardTerminalPaymentProcessor(ITaskManager taskManager, IModalDialogService modalDialogService)
            : base(taskManager, modalDialogService)
        {
        }

        protected override void ProcessInternal<TOwnerViewModel, TOwnerModel>(FolioViewModel<TOwnerViewModel, TOwnerModel> folio,PaymentRequest paymentRequest,
            NotificationContainer<TOwnerModel> confirmations, Func<NotificationContainer<TOwnerModel>, Task<FolioOperationResponse>> addPaymentServerTask, Action<FolioOperationResponse> successCallback, Func<Exception, bool> errorCallback)
        {
            // Fails before anything is posted when the workstation has no terminal.
            if (!PaymentContext.CurrentWorkstation.HasCreditCardTerminals)
            {
                throw new BusinessLogicException(SimpleLocalizerMixin.Loc("CC payment"), SimpleLocalizerMixin.Loc("CC terminal is not setup"));
            }

            var processor = new TRPOSCreditCardProcessor(PaymentContext);
            // Pre-confirms these two confirmation types in the container that is sent with the
            // payment and with the card operation records.
            confirmations.Items.Add(Notification.GetConfirmedNotification(FolioServiceConfirmationType.NoPostingRules));
		    confirmations.Items.Add(Notification.GetConfirmedNotification(FolioServiceConfirmationType.TaxedPostingsNotAllowed));

            var currentCreditCardTerminal = PaymentContext.CurrentWorkstation.GetTerminal();
            // A pending operation in Proceed state is attached before base processing runs; its
            // operation type is derived from amount, acquiring operation and preauthorization
            // reference.
            paymentRequest.CreditCardOperation = new CreditCardOperation
            {
                Message = "Processing started",
                State = ExternalDeviceOperationState.Proceed,
                OperationType = processor.GetCardOperationType(paymentRequest.LocalCurrencyAmount, paymentRequest.AcquiringOperation, paymentRequest.PreauthorizationReferenceNumber),
                ExternalDeviceId = currentCreditCardTerminal.DeviceDescription.Id
            };

            // This continuation runs with the payment response after the server has posted the
            // payment.
            base.ProcessInternal(folio, paymentRequest, confirmations, addPaymentServerTask, payment =>
            {
                _cardAuthResult = null;
                FolioOperationResponse creditCardResponse = null;
                try
                {
                    var iParam = new ExtraAuthorizeCreditCardOperationParams
                    {
                        OperationTransactionId = payment.AffectedTransactions?.FirstOrDefault()?.Id.ToString(),
                        CardHash = paymentRequest.CardHash,
                        InvoiceNumber = paymentRequest.InvoiceNumber
                    };
                    _cardAuthResult = processor.AuthorizeCreditCardOperation(folio.Model,
                        paymentRequest.TransactionCodeId,
                        paymentRequest.LocalCurrencyAmount,
                        paymentRequest.AcquiringOperation, paymentRequest.CreditCardOperation.OperationType,
                        null, null, paymentRequest.PreauthorizationReferenceNumber, iParam);
                    try
                    {
                        if (_cardAuthResult.IsSuccess)
                        {
                            // Suspending holds the approved terminal transaction open until the
                            // server has stored the operation; commit or rollback below settles
                            // it.
                            _cardAuthResult = currentCreditCardTerminal.SuspendTransaction(_cardAuthResult);
                        }

                        Log.Info($"AuthrizeCreditCardOperation result is {_cardAuthResult.State}");

                        // Prefers the card operation the server attached to the first affected
                        // transaction, otherwise the one on the request.
                        var obj = payment.AffectedTransactions?.FirstOrDefault()?.CreditCardOperations?.FirstOrDefault() ?? paymentRequest.CreditCardOperation;
                        if (obj != null)
                        {
                            paymentRequest.CreditCardOperation = obj;
                            processor.UpdateCreditCardOperation(_cardAuthResult, obj);
                        }
                        
                        Log.Info("Registering CreditCardOperation on server...");
                        // HandleResponse swaps in the updated model, so later lookups see the
                        // recorded operation.
                        creditCardResponse = HandleResponse(folio.FolioService.RecordCreditCardOperation(new FolioServiceRequestWithContainer<List<CreditCardOperation>>(folio.Owner.PropertyId, payment.Model, new List<CreditCardOperation> { obj }, confirmations)), folio, payment);

                        if (_cardAuthResult.IsSuccess)
                        {
                            _cardAuthResult = currentCreditCardTerminal.CommitTransaction(_cardAuthResult);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only an approved result has a terminal transaction to roll back; the
                        // exception is rethrown to the outer catch.
                        if (_cardAuthResult.IsSuccess)
                        {
                            _cardAuthResult = currentCreditCardTerminal.RollbackTransaction(_cardAuthResult);
                            PaymentContext.Message = ex.Message;
                        }
                        throw;
                    }
                    
                    if (_cardAuthResult.IsSuccess)
                    {
                        PaymentContext.Message = null;
                        if (_cardAuthResult.Checks != null && _cardAuthResult.Checks.Any())
                        {
                            try
                            {
                                PrintSlips(folio.Model, _cardAuthResult.Checks);
                            }
                            catch (Exception ex)
                            {
                                Log.Warn("Error while slips printing", ex);
                                folio.Context.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Warning,
                                    SimpleLocalizerMixin.Loc("Error printing slip"),
                                    SimpleLocalizerMixin.Loc("Payment was successful but error occured on slip printing, retry printing later"),
                                    ex.Message, true);
                            }
                        }
                        successCallback(payment);
                    }
                    else
                    {
                        // A decline does not throw: the error callback gets the terminal message
                        // and any decline slips are still printed.
                        PaymentContext.Message = _cardAuthResult.Message;
                        errorCallback(new Exception(_cardAuthResult.Message));
                        if (_cardAuthResult.Checks != null && _cardAuthResult.Checks.Any())
                        {
                            try
                            {
                                PrintSlips(folio.Model, _cardAuthResult.Checks);
                            }
                            catch (Exception ex)
                            {
                                Log.Warn("Error while slips printing", ex);
                                folio.Context.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Warning,
                                    SimpleLocalizerMixin.Loc("Error printing slip"),
                                    SimpleLocalizerMixin.Loc("Payment was successful but error occured on slip printing, retry printing later"),
                                    ex.Message, true);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Error("Got exception in CreditCardTerminalPaymentProcessor.ProcessInternal", e);

                    CreditCardOperation obj;

                    // A non-null response means the operation was already stored, so that stored
                    // operation is marked Error; otherwise the failure came before recording and a
                    // new operation is built.
                    if (creditCardResponse != null)
                    {
                        // Finds the current model's copy of the first affected transaction by
                        // equality.
                        var tt = payment.AffectedTransactions?.Select(pt => folio.Model.AllTransactions().FirstOrDefault(t => t.Equals(pt))).FirstOrDefault();
                        obj = tt?.CreditCardOperations?.FirstOrDefault() ?? paymentRequest.CreditCardOperation;

                        obj.State = ExternalDeviceOperationState.Error;
                        obj.Message = e.Message;
                    }
                    else
                    {
                        //note: it's error in 1st transaction 
                        obj = new CreditCardOperation();
                        // If authorization itself threw, _cardAuthResult is still null here and
                        // the operation is marked Error.
                        if (_cardAuthResult != null)
                        {
                            processor.UpdateCreditCardOperation(_cardAuthResult, obj);
                        }
                        else
                        {
                            obj.State = ExternalDeviceOperationState.Error;
                            obj.Message = e.Message;
                        }
                    }

                    // The failed operation is recorded on the server before the exception is
                    // rethrown as a business error with the original message.
                    HandleResponse(folio.FolioService.RecordCreditCardOperation(new FolioServiceRequestWithContainer<List<CreditCardOperation>>(folio.Owner.PropertyId, payment.Model, new List<CreditCardOperation> { obj }, confirmations)), folio, payment);
                    throw new BusinessLogicException(SimpleLocalizerMixin.Loc("CC payment"), e.Message);
                }
            }, error => errorCallback(error));
        }

        private FolioOperationResponse HandleResponse<TOwnerViewModel, TOwnerModel>(FolioOperationResponse creditCardResponse,
            FolioViewModel<TOwnerViewModel, TOwnerModel> folio, FolioOperationResponse payment)
            where TOwnerViewModel : ViewModel<TOwnerModel>, IFolioOwnerViewModel<FolioViewModel>
            where TOwnerModel : IHasFolio
        {
            // Every server reply carries the full owner model; affected transactions are remapped
            // by equality so they refer to objects in the new model and not the old one.
            folio.Owner.UpdateModel(creditCardResponse.Model);
            payment.Model = creditCardResponse.Model;
            payment.AffectedTransactions = payment.AffectedTransactions.Select(pt => creditCardResponse.Model.Folio.AllTransactions().FirstOrDefault(t => t.Equals(pt))).ToArray();
            return creditCardResponse;
        }

        public override void PostCorrectionAction<TOwnerViewModel, TOwnerModel>(FolioViewModel<TOwnerViewModel, TOwnerModel> folio,
            Transaction tran, NotificationContainer<TOwnerModel> confirmations, Action<IHasFolio> successCallback, Func<Exception, bool> errorCallback)
        {
            // Handles a single corrected transaction with the terminal-specific correction
            // processor.
            var processor = new TRPOSCreditCardCorrectionProcessor<TOwnerModel>(PaymentContext, folio.Context, folio, new List<Transaction> { tran }, confirmations);
            processor.Process();

            // Only when card operations were produced are they saved through a confirmable
            // operation, which marks the folio changed; otherwise success is reported with the
            // unchanged owner model.
            if (processor.CreditCardOperations.Any())
            {
                new NotifyableOperationsManager<FolioOperationResponse, TOwnerModel>(folio.Context.TaskManager, folio.Context.ModalDialogService)
                    .ExecuteConfirmableOperation(processor.Confirmations, nc => new Operation<FolioOperationResponse>(SimpleLocalizerMixin.Loc("Saving the information from processing"), new Task<FolioOperationResponse>(() => folio.FolioService.RecordCreditCardOperation(new FolioServiceRequestWithContainer<List<CreditCardOperation>>(folio.Owner.PropertyId, folio.Owner.Model, (List < CreditCardOperation > )processor.CreditCardOperations, nc)))),
                        a =>
                        {
                            folio.HasChanges = true;
                            successCallback(a.Model);
                        }, errorCallback);
            }
            else
            {
                successCallback(folio.Owner.Model);
            }
        }

        /// <summary>
        /// Logs amount and auth code of the last terminal result, if any, before the base error
        /// handling.
        /// </summary>
        protected override bool Error(Exception ex, Func<Exception, bool> errorCallback)
        {
            if(_cardAuthResult != null)
            {
                Log.WarnFormat("CreditCardTerminal Error - Amount: {0}, AuthCode: {1}", _cardAuthResult.Amount, _cardAuthResult.AuthCode);
            }
            return base.Error(ex, errorCallback);
        }

        public override void Initialize(IPaymentProcessingContext paymentContext)
        {
            base.Initialize(paymentContext);
            // The processor is offered only on workstations that have a credit card terminal.
            IsAccessibleOnCurrentMachine = paymentContext.CurrentWorkstation.HasCreditCardTerminals;
        }
    }
}
