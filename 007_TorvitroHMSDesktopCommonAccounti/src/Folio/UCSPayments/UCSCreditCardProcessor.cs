/*
 * Sends a folio payment, refund or preauthorization to the workstation's card terminal and marks
 * the result with the kind of card operation that was done. The branch is picked from the sign of
 * the amount, the acquiring operation, any preauthorization reference number and the operation
 * type passed in as the previous one. Terminal processing errors are logged, shown to the user as
 * a critical notification and returned as a failed result instead of being thrown.
 * UpdateCreditCardOperation then copies terminal identifiers from that result onto the stored
 * CreditCardOperation.
 */
using System;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.DeviceIntergration.CreditCard;
using Quirco.Common.Mvvm.Notifications;
using Quirco.SimpleLocalizer;
using Torvitro.HMS.Desktop.Infrastructure.ExternalDevices;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.UCSPayments
{
    /// <summary>
    /// Terminal-specific card processor that UCSCreditCardTerminalPaymentProcessor creates once for
    /// each payment and uses both to authorize and to fill in the stored operation.
    /// </summary>
    public class UCSCreditCardProcessor : CreditCardProcessor
    {
        /// <summary>
        /// Kept for workstation lookups (legal entity, card department) and for error
        /// notifications; the same context is also handed to the base class.
        /// </summary>
        private readonly IPaymentProcessingContext _paymentContext;

        public UCSCreditCardProcessor(IPaymentProcessingContext paymentContext) : base(paymentContext)
        {
            this._paymentContext = paymentContext;
        }

        /// <summary>
        /// The base copy runs first, so the two assignments below win. RRN is always overwritten,
        /// even with null, but PreauthReferenceNumber changes only when the terminal returned a
        /// non-empty extra id, so an earlier reference survives otherwise.
        /// </summary>
        internal override void UpdateCreditCardOperation(CardAuthorizationResult cardAuthResult, CreditCardOperation operation)
        {
            base.UpdateCreditCardOperation(cardAuthResult, operation);

            operation.RRN = cardAuthResult.RRN;

            if (!string.IsNullOrEmpty(cardAuthResult.ExtraTransactionId))
                operation.PreauthReferenceNumber = cardAuthResult.ExtraTransactionId;
        }

        internal override CardAuthorizationResult AuthorizeCreditCardOperation(Torvitro.HMS.Entities.Folio folio, long tranCodeId, decimal localCurrencyAmount, EquiringOperation operation, CreditCardOperationType previousOpOperationType, string authCode = null, string externalTransactionId = null, string preauthorizationReferenceNumber = null, ExtraAuthorizeCreditCardOperationParams extraParams = null)
        {
            var req = new CardAuthorizationRequest {FolioNo = folio.GenericNo};

            // A zero amount counts as a payment; only a negative amount takes the refund or
            // correction branch.
            var isPayment = localCurrencyAmount >= 0;

            req.Amount = localCurrencyAmount;

            if (!String.IsNullOrEmpty(authCode))
                req.AuthCode = authCode;

            if (!string.IsNullOrEmpty(externalTransactionId))
                req.ExtraTransactionId = externalTransactionId;

            // Copied even when null or empty, unlike authCode and externalTransactionId, which are
            // left at the request's defaults when empty.
            req.PreauthorizationReferenceNumber = preauthorizationReferenceNumber;

            if (extraParams != null && !String.IsNullOrEmpty(extraParams.RRNAut))
                req.RRN = extraParams.RRNAut;

            // The terminal comes from Workstation.GetTerminal(), while the department lookup below
            // goes through the payment context's workstation.
            var processor = Workstation.GetTerminal();
            //set departmentId
            req.DepartmentId = null;
            // DepartmentId stays null unless a legal entity is found for this folio and
            // transaction code.
            var businessUnitViewModel = _paymentContext.CurrentWorkstation.GetLegalEntity(folio, tranCodeId);
            if (businessUnitViewModel != null)
                req.DepartmentId = _paymentContext.CurrentWorkstation.GetCreditCardDepartmentForBusinessUnit(businessUnitViewModel.Id);

            CardAuthorizationResult result = null;
            try
            {
                if (isPayment)
                {
                    // A preauthorization reference that comes after a successful refund is treated
                    // as a fresh charge. For example, Financial with reference "R": if the
                    // previous type is RefundSuccess, AuthorizePayment is called; if it is
                    // PreauthSuccess, ConsumePreauthorization is called instead.
                    bool preauthOperation = !string.IsNullOrEmpty(preauthorizationReferenceNumber) && previousOpOperationType == CreditCardOperationType.RefundSuccess;

                    switch (operation)
                    {
                        case EquiringOperation.Financial:
                            if (String.IsNullOrEmpty(preauthorizationReferenceNumber) | preauthOperation)
                            {
                                result = processor.AuthorizePayment(req);
                                result.CardOperation = CreditCardOperationType.FinancialSuccess;
                            }
                            else
                            {
                                result = processor.ConsumePreauthorization(req);
                                result.CardOperation = CreditCardOperationType.PreauthCorrectionSuccess;
                            }
                            break;
                        case EquiringOperation.PreAuthorization:
                            result = processor.PreauthorizeCard(req);
                            result.CardOperation = CreditCardOperationType.PreauthSuccess;
                            break;
                        default:
                            // ArgumentException is not a CreditCardProcessingException, so it
                            // escapes the catch below and reaches the caller.
                            throw new ArgumentException("Unknown operation type: " + operation, "operation");
                    }
                }
                else
                {
                    // With a negative amount, an earlier successful preauthorization that has a
                    // reference is corrected by consuming it; every other case becomes a refund.
                    if (previousOpOperationType == CreditCardOperationType.PreauthSuccess && !String.IsNullOrEmpty(preauthorizationReferenceNumber))
                    {
                        Log.Info("Выполняется коррекция предавторизации...");
                        result = processor.ConsumePreauthorization(req);
                        result.CardOperation = CreditCardOperationType.PreauthCorrectionSuccess;
                    }
                    else
                    {
                        Log.Info("Выполняется операция возврата...");
                        result = processor.AuthorizeRefund(req);
                        result.CardOperation = CreditCardOperationType.RefundSuccess;
                    }
                }
            }
            catch (CreditCardProcessingException exception)
            {
                Log.Error("Error during card authorization", exception);

                // The body reads, for example, "Card authorization error: [code] - message", using
                // the localized title text.
                _paymentContext.NotificationsManager.Show(NotificationLevel.Critical,
                    "Card authorization error".Loc(),
                    String.Format("{0}: [{1}] - {2}", "Card authorization error".Loc(), exception.ErrorCode, exception.Message));
                // When the terminal call itself threw, result is still null, so an empty result is
                // made; callers check IsSuccess rather than catching.
                if (result == null)
                    result = new CardAuthorizationResult();
                result.IsSuccess = false; 
                return result;
            }
            return result;
        }
    }
}
