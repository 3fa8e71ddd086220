/*
 * Reverses card payments through the payment terminal when folio transactions are manually
 * corrected. Process checks that a terminal exists and adds default confirmations. For each given
 * transaction it then finds the unsaved manual correction linked to it and sets that correction's
 * amount to the absolute sum of the transaction and its origin chain. The negated amount goes
 * through the inherited AuthorizeCreditCardOperation. A successful result may print slips on the
 * fiscal printer, and every authorized result becomes a new CreditCardOperation in
 * CreditCardOperations for the caller to save. Confirmations and CreditCardOperations are created
 * lazily on first access.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.TRPOSPayments
{
    using System.Collections.Generic;
    using Torvitro.HMS.BL.Contracts.Folio;
    using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
    using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
    using Torvitro.HMS.Entities;
    using Torvitro.HMS.Entities.Dictionaries;
    using Quirco.Common.Entities;
    using System;
    using System.Linq;
    using Quirco.Common.Infrastructure.Confirmations;
    using Quirco.SimpleLocalizer;

    public class TRPOSCreditCardCorrectionProcessor<TOwnerModel> : TRPOSCreditCardProcessor
    {
        private readonly ViewModelContext _context;
        private readonly FolioViewModel _folio;
        private readonly List<Transaction> _transactions;
        /// <summary>
        /// Not readonly because the Confirmations getter replaces a null container passed to the
        /// constructor.
        /// </summary>
        private NotificationContainer<TOwnerModel> _confirmations;
        private readonly IPaymentProcessingContext _paymentContext;
        private List<CreditCardOperation> _creditCardOperations;

        public TRPOSCreditCardCorrectionProcessor(
            IPaymentProcessingContext paymentContext,
            ViewModelContext context,
            FolioViewModel folio,
            List<Transaction> transactions,
            NotificationContainer<TOwnerModel> confirmations)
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
            // Creates an empty container only once, when none was supplied; later calls return
            // that same instance.
            get { return _confirmations ?? (_confirmations = new NotificationContainer<TOwnerModel>()); }
        }

        public List<CreditCardOperation> CreditCardOperations
        {
            get { return _creditCardOperations ?? (_creditCardOperations = new List<CreditCardOperation>()); }
        }

        public void Process()
        {
            if (!_transactions.Any())
            {
                return;
            }

            // Checked before any transaction is touched, so without a terminal no correction
            // amount is changed and nothing is recorded.
            var terminal = Workstation.GetTerminal(null);
            if (terminal == null)
            {
                _context.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Error,
                    "Processing is not available".Loc(),
                    "A refund is not completed via processing, there is no an available processing hardware for credit cards. To make the refund via processing, close an account withou saving, than correct the transaction of the machine with the processing settled".Loc());
                return;
            }

            // Defaults are added only when the caller supplied no confirmations of its own, so an
            // existing set is kept as it is.
            if (!Confirmations.Items.Any())
            {
                Confirmations.Items.Add(Notification.GetConfirmedNotification(FolioServiceConfirmationType.ReenterPaymentAmount));
                Confirmations.Items.Add(Notification.GetConfirmedNotification(FolioServiceConfirmationType.LogUnmatchedPaymentAmount));
            }

            foreach (var tran in _transactions)
            {
                ProcessTransaction(tran);
            }
        }

        /// <summary>
        /// Yields the transaction first, then each OriginTransaction in turn until one has no
        /// origin; for correction C from B from A it yields C, B, A.
        /// </summary>
        private IEnumerable<Transaction> GetNestedTransactions(Transaction transaction)
        {
            yield return transaction;
            if (transaction.OriginTransaction != null)
            {
                foreach (var t in GetNestedTransactions(transaction.OriginTransaction))
                {
                    yield return t;
                }
            }
        }

        private void ProcessTransaction(Transaction tran)
        {
            // Transactions never sent through processing are skipped with a warning and add no
            // operation.
            if (tran.CreditCardOperations == null || !tran.CreditCardOperations.Any())
            {
                Log.WarnFormat("Транзакция {0} через процессинг не проводилась", tran.Id);
                return;
            }

            // The first recorded card operation supplies the auth code, reference numbers, RRN and
            // invoice data for the reversal.
            var oper = tran.CreditCardOperations.First();

            // Only an unsaved correction (Id 0) flagged as manual and pointing at this transaction
            // qualifies; the first such match is used.
            var correctionTransaction =
                _folio.Transactions.FirstOrDefault(
                    a =>
                        a.OriginTransactionId == tran.Id
                        && a.Id == 0
                        && a.IsManualCorrection);

            if (correctionTransaction == null)
            {
                Log.WarnFormat("Для транзакции {0} не найдена корректирующая, операция через процессинг не проведена", tran.Id);
                return;
            }

            // The amount is written before the zero check, so the correction is updated even when
            // it is not sent; for tran -100 with origin 300 the sum is 200, stored as 200 and sent
            // as -200.
            var amount = Math.Abs(GetNestedTransactions(tran).Sum(t => t.LocalCurrencyAmount));
            correctionTransaction.LocalCurrencyAmount = amount;
            correctionTransaction.Amount = amount;

            if (amount == 0)
            {
                Log.WarnFormat("Для транзакции {0} сумма корректировки равна нулю, операция через процессинг не проведена", tran.Id);
                return;
            }

            // The amount is negated, so the base processor always takes the non-charge branch
            // (refund or preauthorization completion), never a new payment.
            var result = AuthorizeCreditCardOperation(
                _folio.Model,
                correctionTransaction.TransactionCodeId,
                -correctionTransaction.LocalCurrencyAmount,
                EquiringOperation.Undefined,
                oper.OperationType,
                oper.AuthCode,
                oper.ExtraTransactionId, 
                oper.PreauthReferenceNumber,
                new ExtraAuthorizeCreditCardOperationParams
                {
                    OperationTransactionId = oper.TransactionId != null ? oper.TransactionId.Value.ToString() : null,
                    CardHash = oper.CardHash,
                    InvoiceNumber = oper.InvoiceNumber,
                    RRNAut = oper.RRN,
                    DateTimeAut = oper.ProcessingDateTime
                });

            // A slip printing failure is logged and shown as a warning, but the operation is still
            // recorded below.
            if (result.IsSuccess && result.Checks != null && result.Checks.Any())
            {
                try
                {
                    PrintSlips(_folio.Model, result.Checks);
                }
                catch (Exception ex)
                {
                    Log.Warn("Error while slips printing", ex);
                    _folio.Context.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Warning,
                        "Error printing slip".Loc(),
                        "Payment was successful but error occured on slip printing, retry printing later".Loc(), ex.Message, true);
                }
            }

            // The operation is filled from the result whether or not authorization succeeded;
            // FolioId is 0 when the transaction has no pocket, and the operation is tied to the
            // correction's model.
            var nonExisting = new CreditCardOperation();
            UpdateCreditCardOperation(result, nonExisting);
            nonExisting.FolioId = tran.FolioPocket?.FolioId ?? 0;
            nonExisting.Transaction = correctionTransaction.Model;
            CreditCardOperations.Add(nonExisting);
        }

        /// <summary>
        /// Prints each check text in order on the printer chosen for the folio; when no printer is
        /// returned, only the count is logged.
        /// </summary>
        private void PrintSlips(Folio folio, List<string> checks)
        {
            Log.Info(string.Format("Printing {0} slip(s)...", checks.Count));

            var printer = this._paymentContext.CurrentWorkstation.SelectFiscalPrinter(folio);
            if (printer != null)
            {
                for (int i = 0; i < checks.Count; i++)
                {
                    Log.Info(string.Format("Printing slip {0} of {1}...", i, checks.Count));
                    printer.PrintText(checks[i]);
                }
            }
        }
    }
}
