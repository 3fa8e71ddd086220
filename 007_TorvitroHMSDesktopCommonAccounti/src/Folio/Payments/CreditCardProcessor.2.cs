/*
 * Drives the workstation's card terminal for folio payments and turns its results into credit card
 * operation records. AuthorizeCreditCardOperation builds a CardAuthorizationRequest from the
 * folio, amount and optional references. It picks the terminal and department through the
 * workstation held by the shared payment context, then calls one terminal method chosen from the
 * amount's sign, the acquiring operation and any preauthorization reference.
 * UpdateCreditCardOperation copies a terminal result onto an operation record and maps the
 * terminal state to a device state. GetCardOperationType predicts the operation type for charges
 * and refunds ahead of the terminal call. ProcessPrintSlips and PrintSlips send the receipt texts
 * returned with a result to the fiscal printer chosen for the folio.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ExternalDevices;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.DeviceIntergration;
using Quirco.Common.DeviceIntergration.CreditCard;
using Quirco.Common.Entities.Dictionaries;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments
{
    public class CreditCardProcessor
    {
        #region Private/Protected Data

        /// <summary>
        /// Static and protected, so one logger is shared by every instance and by derived classes.
        /// </summary>
        protected static ILog Log = LogManager.GetLogger<CreditCardProcessor>();

        /// <summary>
        /// Supplies the current workstation, which gives terminals, legal entities and printers,
        /// and the notifications manager used to report authorization errors.
        /// </summary>
        private readonly IPaymentProcessingContext _paymentContext;

        #endregion

        /// <summary>
        /// Reads through to the context on each access, so it reflects whatever workstation the
        /// context currently holds.
        /// </summary>
        public CurrentWorkstation Workstation
        {
            get
            {
                return _paymentContext.CurrentWorkstation;
            }
        }


        public CreditCardProcessor(IPaymentProcessingContext paymentContext)
        {
            _paymentContext = paymentContext;
        }



        #region Internal methods

        /// <summary>
        /// Overwrites every mapped field of the operation with the result's values, including
        /// nulls. For example, IsSuccess true with State Success gives Succeeded, and IsSuccess
        /// false gives Fail whatever State says.
        /// </summary>
        internal virtual void UpdateCreditCardOperation(CardAuthorizationResult cardAuthResult, CreditCardOperation operation)
        {
            operation.OperationType = cardAuthResult.CardOperation;
            operation.Amount = cardAuthResult.Amount;
            operation.CardType = cardAuthResult.CardType;
            operation.Message = cardAuthResult.Message;
            operation.AuthCode = cardAuthResult.AuthCode;
            operation.CardId = cardAuthResult.CardId;
            operation.ErrorCode = cardAuthResult.ErrorCode;
            operation.CardHash = cardAuthResult.Hash;
            operation.PreauthReferenceNumber = cardAuthResult.RRN;
            operation.CardIssuer = cardAuthResult.CardIssuer;

            // A failed result takes precedence over the terminal-reported state.
            if (cardAuthResult.IsSuccess == false)
            {
                operation.State = ExternalDeviceOperationState.Fail;
            }
            else
            {
                // Timeout and Unknown are recorded the same as Preauthorized, so these outcomes
                // are stored as neither succeeded nor failed.
                switch (cardAuthResult.State)
                {
                    case CreditCardOperationState.Timeout:
                    case CreditCardOperationState.Unknown:
                    case CreditCardOperationState.Preauthorized:
                        operation.State = ExternalDeviceOperationState.Preauthorized;
                        break;
                    case CreditCardOperationState.Success:
                        operation.State = ExternalDeviceOperationState.Succeeded;
                        break;
                    default:
                        operation.State = ExternalDeviceOperationState.Fail;
                        break;
                }
            }
            operation.ExtraTransactionId = cardAuthResult.ExtraTransactionId;
            operation.ProcessingDateTime = cardAuthResult.ProcessingDateTime;
            // With no checks, ExtraData keeps its previous value. With checks "A" and "B", it
            // becomes "A\nB".
            if (cardAuthResult.Checks != null && cardAuthResult.Checks.Any())
            {
                operation.ExtraData = String.Join("\n", cardAuthResult.Checks);
            }
        }

        /// <summary>
        /// The amount's sign decides between charge and refund, and zero counts as a charge. Only
        /// CreditCardProcessingException is caught; that case shows a notification and returns a
        /// result with IsSuccess false. The ArgumentException for an unknown operation, and any
        /// other exception, reaches the caller. The CardOperation on a returned terminal result is
        /// always set here after the call, replacing whatever the terminal reported.
        /// </summary>
        internal virtual CardAuthorizationResult AuthorizeCreditCardOperation(Torvitro.HMS.Entities.Folio folio, long tranCodeId, decimal localCurrencyAmount, EquiringOperation operation, CreditCardOperationType previousOpOperationType,
                                                                              string authCode = null, string externalTransactionId = null, string preauthorizationReferenceNumber = null, ExtraAuthorizeCreditCardOperationParams extraParams = null)
        {
            CardAuthorizationRequest request = new CardAuthorizationRequest() { FolioNo = folio.GenericNo };
            // Decided once from the caller's amount and not re-evaluated when the correction
            // branch later sets request.Amount to zero.
            bool isCharge = localCurrencyAmount >= 0;
            request.Amount = localCurrencyAmount;
            // Empty or null codes leave the request's defaults in place instead of sending empty
            // strings.
            if (!string.IsNullOrEmpty(authCode))
            {
                request.AuthCode = authCode;
            }
            if (!string.IsNullOrEmpty(externalTransactionId))
            {
                request.ExtraTransactionId = externalTransactionId;
            }
            // With no extraParams, both the invoice number and the transaction id are sent as
            // null.
            request.InvoiceNumber = extraParams?.InvoiceNumber;
            request.TransactionId = extraParams?.PaymentTransactionId;
            request.PreauthorizationReferenceNumber = preauthorizationReferenceNumber;

            // The terminal depends on the transaction code, so different payment codes can be
            // routed to different devices.
            WorkstationCreditCardTerminal crCardTerminal = Workstation.GetTerminal(tranCodeId);
            // Stays null unless a legal entity is found for this folio and transaction code.
            request.DepartmentId = default(int?);

            var bu = _paymentContext.CurrentWorkstation.GetLegalEntity(folio, tranCodeId);
            if (bu != null)
            {
                request.DepartmentId = _paymentContext.CurrentWorkstation.GetCreditCardDepartmentForBusinessUnit(bu.Id);
            }

            CardAuthorizationResult response = null;
            try
            {
                // For example, 100 with OnlinePayment and no reference calls AuthorizePayment as
                // Purchase. The same call with a reference calls ConsumePreauthorization as
                // PreauthorizationConsume. Preauthorization always calls PreauthorizeCard, with or
                // without a reference.
                if (isCharge)
                {
                    switch (operation)
                    {
                        case EquiringOperation.OnlinePayment:

                            if (string.IsNullOrEmpty(preauthorizationReferenceNumber))
                            {
                                response = crCardTerminal.AuthorizePayment(request);
                                response.CardOperation = CreditCardOperationType.Purchase;
                            }
                            else
                            {
                                response = crCardTerminal.ConsumePreauthorization(request);
                                response.CardOperation = CreditCardOperationType.PreauthorizationConsume;
                            }

                            break;
                        case EquiringOperation.Preauthorization:

                            response = crCardTerminal.PreauthorizeCard(request);
                            response.CardOperation = CreditCardOperationType.Preauthorization;

                            break;
                        default:
                            // Thrown inside the try but not caught by the
                            // CreditCardProcessingException handler, so it reaches the caller.
                            throw new ArgumentException("Unknown operation type: " + operation.ToString(), "operation");
                    }
                }
                else // isCharge == false
                {
                    // For example, -50 after a Preauthorization that has a reference number sends
                    // a zero-amount ConsumePreauthorization instead of a refund. The same -50
                    // without the reference, or after any other operation type, calls
                    // AuthorizeRefund.
                    if (previousOpOperationType == CreditCardOperationType.Preauthorization && !String.IsNullOrEmpty(preauthorizationReferenceNumber))
                    {
                        Log.Info("Выполняется коррекция предавторизации, делаем нулевую покупку...");

                        request.Amount = 0.00m;
                        response = crCardTerminal.ConsumePreauthorization(request);
                        response.CardOperation = CreditCardOperationType.PreauthorizationConsume;
                    }
                    else
                    {
                        Log.Info("Выполняется операция возврата...");

                        response = crCardTerminal.AuthorizeRefund(request);
                        response.CardOperation = CreditCardOperationType.Refund;
                    }

                }

            }
            catch (CreditCardProcessingException e)
            {
                // When no response was assigned, a fresh result is created. IsSuccess is forced
                // false so callers treat the attempt as failed, and they handle it through the
                // result rather than an exception.
                Log.Error("Error during card authorization", e);
                _paymentContext.NotificationsManager.Show(NotificationLevel.Error, SimpleLocalizerMixin.Loc("Card authorization error"), String.Format("{0}: [{1}] - {2}", SimpleLocalizerMixin.Loc("Card authorization error"), e.ErrorCode, e.Message));
                if (response == null)
                {
                    response = new CardAuthorizationResult();
                }
                response.IsSuccess = false;
                return response;
            }

            return response;
        }

        /// <summary>
        /// Mirrors the charge branches of AuthorizeCreditCardOperation without contacting the
        /// terminal, so the type can be stored on an operation record before authorization. Any
        /// negative amount gives Refund here, whatever the previous operation was.
        /// </summary>
        public CreditCardOperationType GetCardOperationType(decimal amount, EquiringOperation operation, string preauthorizationReferenceNumber = null)
        {
            bool isCharge = amount >= 0;
            if (isCharge == false)
            {
                return CreditCardOperationType.Refund;
            }
            switch (operation)
            {
                case EquiringOperation.OnlinePayment:

                    if (String.IsNullOrEmpty(preauthorizationReferenceNumber))
                    {
                        return CreditCardOperationType.Purchase;
                    }
                    return CreditCardOperationType.PreauthorizationConsume;

                case EquiringOperation.Preauthorization:

                    return CreditCardOperationType.Preauthorization;

                default:
                    throw new ArgumentException("Unknown operation type: " + operation.ToString(), "operation");
            }

        }
        #endregion


        #region Protected

        /// <summary>
        /// Printing runs only when the result carries checks. A printing failure is logged and
        /// shown as a warning instead of being thrown, so a completed payment is not treated as
        /// failed.
        /// </summary>
        protected void ProcessPrintSlips(long? transactionCodeId, CardAuthorizationResult result, FolioViewModel folioViewModel)
        {
            #region Printing check

            if (result.Checks != null && result.Checks.Any())
            {
                try
                {
                    this.PrintSlips(folioViewModel.Model, result.Checks, transactionCodeId);
                }
                catch (Exception e)
                {
                    Log.Warn("Error while slips printing", e);
                    folioViewModel.Context.NotificationsManager.Show(NotificationLevel.Warning,
                                                                      SimpleLocalizerMixin.Loc("Error printing slip"),
                                                                      SimpleLocalizerMixin.Loc("Payment was successful but error occured on slip printing, retry printing later"),
                                                                      e.Message,
                                                                      true);
                }
            }
            #endregion
        }

        /// <summary>
        /// The checks list must be non-null, because its Count is read before anything else. When
        /// the workstation selects no printer, nothing is printed and only the count is logged.
        /// </summary>
        protected void PrintSlips(Torvitro.HMS.Entities.Folio folio, List<String> checks, long? transactionCodeId = null)
        {
            Log.Info(String.Format("Printing {0} slip(s)...", checks.Count));
            // The printer is chosen per folio and optional transaction code, so a null code still
            // lets the workstation choose one.
            var printer = _paymentContext.CurrentWorkstation.SelectFiscalPrinter(folio, transactionCodeId);
            if (printer != null)
            {
                for (int i = 0; i < checks.Count; i++)
                {
                    Log.Info(String.Format("Printing slip {0} of {1}...", i, checks.Count));
                    printer.PrintText(checks[i]);
                }
            }
        }

        #endregion
    }
}
