/*
 * Sends card-processing operations for transactions that were corrected by hand. For each
 * transaction that has a card operation, it finds the folio's manual correction pointing back to
 * it and authorizes the negated correction amount on the terminal. It prints slips on success and
 * records a CreditCardOperation linked to the correcting transaction. Process is the entry point,
 * and results build up in CreditCardOperations for the caller. Before any authorization runs, the
 * confirmation container gets two pre-confirmed notifications.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.UCSPayments
{
    using Payments;
    using Entities;
    using Entities.Dictionaries;
    using BL.Contracts.Folio;
    using Infrastructure.ViewModels;
    using Quirco.Common.Infrastructure.Confirmations;
    using System.Collections.Generic;
    using System.Linq;
    using Quirco.SimpleLocalizer;
    using Quirco.Common.Mvvm.Notifications;

    public class UCSCreditCardCorrectionProcessor<TOwnerModel> : UCSCreditCardProcessor
    {
        private readonly ViewModelContext _context;
        private readonly FolioViewModel _folio;
        private readonly List<Transaction> _transactions;
        /// <summary>
        /// Null is allowed here; the Confirmations getter creates an empty container on first use.
        /// </summary>
        private NotificationContainer<TOwnerModel> _confirmations;
        private IPaymentProcessingContext _paymentContext;

        public UCSCreditCardCorrectionProcessor(IPaymentProcessingContext paymentContext, ViewModelContext context, FolioViewModel folio, List<Transaction> transactions, NotificationContainer<TOwnerModel> confirmations)
            : base(paymentContext)
        {
            _context = context;
            _folio = folio;
            _transactions = transactions;
            _confirmations = confirmations;
            _paymentContext = paymentContext;
        }

        public NotificationContainer<TOwnerModel> Confirmations
        {
            get
            {
                if (_confirmations == null)
                {
                    _confirmations = new NotificationContainer<TOwnerModel>();
                }
                return _confirmations;
            }
        }

        private List<CreditCardOperation> _creditCardOperations;

        public List<CreditCardOperation> CreditCardOperations
        {
            get
            {
                if (_creditCardOperations == null)
                {
                    _creditCardOperations = new List<CreditCardOperation>();
                }
                return _creditCardOperations;
            }
        }

        public void Process()
        {
            // An empty list returns before the terminal check, so no error is shown.
            if(_transactions.Any() == false)
            {
                return;
            }

            var terminal = Workstation.GetTerminal();
            // With no terminal, an error is shown and no transaction is touched.
            if (terminal == null)
            {
                _context.NotificationsManager.Show(NotificationLevel.Error, "Processing is not available".Loc(),
                    "A refund is not completed via processing, there is no an available processing hardware for credit cards. To make the refund via processing, close an account withou saving, than correct the transaction of the machine with the processing settled".Loc());
                return;
            }

            // Pre-confirmations are added only when the container is empty; existing items are
            // left as they are.
            if (Confirmations.Items.Any() == false)
            {
                Confirmations.Items.Add(Notification.GetConfirmedNotification(FolioServiceConfirmationType.IncorrectReloadOfCreditCardAuthorization));
                Confirmations.Items.Add(Notification.GetConfirmedNotification(FolioServiceConfirmationType.CanNotFindRevokedOrigTransactions));
            }

            // Transactions run in list order, and a failed authorization does not stop the
            // remaining ones.
            for (var j = 0; j < _transactions.Count; j++)
            {
                var tran = _transactions[j];
                ProcessTransaction(tran);
            }
        }

        private void ProcessTransaction(Transaction tran)
        {
            // A transaction that never went through card processing is logged and skipped.
            if (tran.CreditCardOperations == null || tran.CreditCardOperations.Any() == false)
            {
                CreditCardProcessor.Log.WarnFormat("Транзакция {0} через процессинг не проводилась", tran.Id);
                return;
            }

            // Only the first card operation of a transaction is used.
            var creditCardOperation = tran.CreditCardOperations.First();

            // The correction must be loaded in the folio, be manual, and have OriginTransactionId
            // equal to this transaction's Id; the first match wins.
            var revokeTransaction =  _folio.Transactions.FirstOrDefault(
                a => a.OriginTransactionId == tran.Id && a.IsManualCorrection);

            if (revokeTransaction == null)
            {
                CreditCardProcessor.Log.WarnFormat("Для транзакции {0} не найдена корректирующая, операция через процессинг не проведена", tran.Id);
                return;
            }
            // An original refund is reversed as a sale; any other operation type becomes a summary
            // correction.
            var operationType = creditCardOperation.OperationType == Quirco.Common.DeviceIntergration.CreditCard.CreditCardOperationType.Refund ? EquiringOperation.Sale : EquiringOperation.CorrectSummary;

            // The correction's amount is negated, so a correction of -500 authorizes 500.
            var result = AuthorizeCreditCardOperation(
                _folio.Model,
                revokeTransaction.TransactionCodeId,
                -revokeTransaction.LocalCurrencyAmount,
                operationType, 
                creditCardOperation.OperationType,
                creditCardOperation.AuthCode,
                creditCardOperation.ExtraTransactionId,
                creditCardOperation.PreauthReferenceNumber,
                new ExtraAuthorizeCreditCardOperationParams { RRNAut = creditCardOperation.RRN });
            if (result.IsSuccess)
            {
                ProcessPrintSlips(revokeTransaction.TransactionCodeId, result, _folio);
            }
            // The operation is recorded even when the result failed; only slip printing depends on
            // success.
            var originCreditCardOperation = new CreditCardOperation();
            UpdateCreditCardOperation(result, originCreditCardOperation);
            // FolioId falls back to 0 when the transaction has no pocket.
            originCreditCardOperation.FolioId = tran.FolioPocket?.FolioId ?? 0;
            originCreditCardOperation.Transaction = revokeTransaction.Model;
            CreditCardOperations.Add(originCreditCardOperation);
        }
    }
}
