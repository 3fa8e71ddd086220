/*
 * Builds a card authorization request and sends it to the terminal. The sign of the amount and the
 * requested operation decide which terminal call is made. Non-negative amounts become a payment, a
 * preauthorization completion or a preauthorization. Negative amounts complete an earlier
 * preauthorization when a reference number exists, and otherwise become a refund. The department
 * is looked up from the workstation's legal entity for the folio and transaction code. Terminal
 * processing errors are shown to the user and returned as failed results instead of being thrown.
 * UpdateCreditCardOperation maps the terminal's result fields back onto a stored operation.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.TRPOSPayments
{
    using System;
    using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
    using Torvitro.HMS.Desktop.Infrastructure.ExternalDevices;
    using Torvitro.HMS.Entities;
    using Torvitro.HMS.Entities.Dictionaries;
    using Quirco.Common.DeviceIntergration.CreditCard;
    using Quirco.SimpleLocalizer;

    public class TRPOSCreditCardProcessor : CreditCardProcessor
    {
        private readonly IPaymentProcessingContext _paymentContext;

        public TRPOSCreditCardProcessor(
            IPaymentProcessingContext paymentContext)
            : base(paymentContext)
        {
            _paymentContext = paymentContext;
        }

        /// <summary>
        /// The base mapping runs first and then these fields are overridden. ExtraTransactionId
        /// becomes PreauthReferenceNumber only when non-empty, so an earlier reference survives.
        /// ExtraTransactionId is then cleared, and ReceiptNo and RRN are copied even when null.
        /// </summary>
        internal override void UpdateCreditCardOperation(CardAuthorizationResult cardAuthResult, CreditCardOperation operation)
        {
            base.UpdateCreditCardOperation(cardAuthResult, operation);

            if (!string.IsNullOrEmpty(cardAuthResult.ExtraTransactionId))
            {
                operation.PreauthReferenceNumber = cardAuthResult.ExtraTransactionId;
            }

            operation.ExtraTransactionId = null;
            operation.InvoiceNumber = cardAuthResult.ReceiptNo;
            operation.RRN = cardAuthResult.RRN;
        }

        internal override CardAuthorizationResult AuthorizeCreditCardOperation(
            Folio folio,
            long tranCodeId,
            decimal localCurrencyAmount,
            EquiringOperation operation,
            CreditCardOperationType previousOpOperationType,
            string authCode = null,
            string externalTransactionId = null,
            string preauthorizationReferenceNumber = null,
            ExtraAuthorizeCreditCardOperationParams extraParams = null)
        {
            var request = new CardAuthorizationRequest
            {
                FolioNo = folio.GenericNo
            };

            // Zero counts as a charge, so a zero amount goes to the payment or preauthorization
            // branch.
            bool isCharge = localCurrencyAmount >= 0;
            request.Amount = localCurrencyAmount;

            // Optional fields are copied only when non-empty, leaving request defaults otherwise;
            // TransactionId and PreauthorizationReferenceNumber are assigned even when null.
            if (!string.IsNullOrEmpty(authCode))
            {
                request.AuthCode = authCode;
            }

            if (!string.IsNullOrEmpty(externalTransactionId))
            {
                request.ExtraTransactionId = externalTransactionId;
            }

            request.PreauthorizationReferenceNumber = preauthorizationReferenceNumber;
            if (extraParams != null)
            {
                request.TransactionId = extraParams.OperationTransactionId;
                if (!string.IsNullOrEmpty(extraParams.InvoiceNumber))
                {
                    request.InvoiceNumber = extraParams.InvoiceNumber;
                }

                if (!string.IsNullOrEmpty(extraParams.CardHash))
                {
                    request.CardHash = extraParams.CardHash;
                }

                if (!string.IsNullOrEmpty(extraParams.RRNAut))
                {
                    request.RRN = extraParams.RRNAut;
                }

                if (extraParams.DateTimeAut.HasValue)
                {
                    request.DateTimeAut = extraParams.DateTimeAut;
                }
            }

            var terminal = Workstation.GetTerminal(null);
            
            // Stays null when no legal entity is found for the folio and transaction code.
            request.DepartmentId = default(int?);
            var unit = _paymentContext.CurrentWorkstation.GetLegalEntity(folio, tranCodeId);
            if (unit != null)
            {
                request.DepartmentId = _paymentContext.CurrentWorkstation.GetCreditCardDepartmentForBusinessUnit(unit.Id);
            }

            CardAuthorizationResult result = null;

            try
            {
                if (isCharge)
                {
                    // A Payment with a reference number completes that preauthorization instead of
                    // charging anew. Any value other than Payment or Preauthorization, Undefined
                    // included, throws ArgumentException, which the handler below does not catch.
                    switch (operation)
                    {
                        case EquiringOperation.Payment:
                            if (string.IsNullOrEmpty(preauthorizationReferenceNumber))
                            {
                                result = terminal.AuthorizePayment(request);
                                result.CardOperation = CreditCardOperationType.Payment;
                            }
                            else
                            {
                                result = terminal.ConsumePreauthorization(request);
                                result.CardOperation = CreditCardOperationType.PreauthorizationCompletion;
                            }
                            
                            break;
                        case EquiringOperation.Preauthorization:
                            result = terminal.PreauthorizeCard(request);
                            result.CardOperation = CreditCardOperationType.Preauthorization;
                            break;
                        default:
                            throw new ArgumentException("Unknown operation type: " + operation.ToString(), nameof(operation));
                    }
                }
                else
                {
                    // A reversal only completes a preauthorization when both the previous type is
                    // Preauthorization and a reference number is given; every other negative
                    // amount is refunded.
                    if (previousOpOperationType == CreditCardOperationType.Preauthorization
                        && !string.IsNullOrEmpty(preauthorizationReferenceNumber))
                    {
                        Log.Info("Выполняется коррекция предавторизации, делаем отмену предыдущих преавторизаций...");
                        // Short ids are widened to ten characters with a leading 9 and zero
                        // padding: "12345" becomes "9000012345" and "123456789" becomes
                        // "9123456789"; ids of ten or more characters are sent unchanged.
                        if (!string.IsNullOrEmpty(request.TransactionId) && request.TransactionId.Length < 10)
                        {
                            var newTran = request.TransactionId.Length == 9
                                ? "9" + request.TransactionId
                                : "9" + new string('0', 9 - request.TransactionId.Length) + request.TransactionId;
                            request.TransactionId = newTran;
                        }

                        result = terminal.ConsumePreauthorization(request);
                        result.CardOperation = CreditCardOperationType.PreauthorizationCompletion;
                    }
                    else
                    {
                        Log.Info("Выполняется операция возврата...");
                        result = terminal.AuthorizeRefund(request);
                        result.CardOperation = CreditCardOperationType.Refund;
                    }
                }
            }
            catch (CreditCardProcessingException err)
            {
                Log.Error("Error during card authorization", err);
                _paymentContext.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Error,
                    "Card authorization error".Loc(),
                    string.Format("{0}: [{1}] - {2}", "Card authorization error".Loc(), err.ErrorCode, err.Message));
                // A fresh result is created when the terminal call threw before returning one, so
                // callers always get a non-null result with IsSuccess false.
                if (result == null)
                {
                    result = new CardAuthorizationResult();
                }

                result.IsSuccess = false;
                return result;
            }

            return result;
        }
    }
}
