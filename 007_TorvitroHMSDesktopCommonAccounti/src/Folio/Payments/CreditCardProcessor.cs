/*
 * Reverses card payments through the acquiring terminal when posted transactions are corrected by
 * hand. Process checks that there are transactions and a terminal, makes sure the two standard
 * confirmations are present, then handles each transaction in list order. For each transaction,
 * ProcessTransaction finds its manual correction in the folio, authorizes the negated correction
 * amount using data from the original card operation, and prints slips on success. It adds a new
 * CreditCardOperation to CreditCardOperations whether or not authorization succeeded. Callers read
 * CreditCardOperations and Confirmations after Process returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.DeviceIntergration.CreditCard;
using Quirco.SimpleLocalizer;


namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments
{
    /// <summary>
    /// Extra data passed into AuthorizeCreditCardOperation; the terminal payment flow fills the
    /// operation transaction id, card hash and invoice number, and corrections pass null instead.
    /// </summary>
    public class ExtraAuthorizeCreditCardOperationParams
    {
        public string OperationTransactionId { get; set; }
        public string InvoiceNumber { get; set; }
        public string CardHash { get; set; }
        public string RRNAut { get; set; }
        public string PaymentTransactionId { get; set; }
        public DateTime? DateTimeAut { get; set; }
    }

    public class CreditCardCorrectionProcessor<TOwnerModel> : CreditCardProcessor
    {
        private readonly ViewModelContext _context;
        private readonly FolioViewModel _folio;
        private readonly List<Transaction> _transactions;
        /// <summary>
        /// May be null from the constructor; the Confirmations getter creates an empty container on
        /// first access.
        /// </summary>
        private NotificationContainer<TOwnerModel> _confirmations;
        private IPaymentProcessingContext _paymentContext;
        /// <summary>
        /// Filled by ProcessTransaction, one entry per transaction that had a card operation and a
        /// matching correction.
        /// </summary>
        private List<CreditCardOperation> _creditCardOperations;

        public CreditCardCorrectionProcessor(IPaymentProcessingContext paymentContext, ViewModelContext context, FolioViewModel folio, List<Transaction> transactions, NotificationContainer<TOwnerModel> confirmations)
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
            // An empty list returns without any notification, leaving CreditCardOperations empty.
            if (!_transactions.Any())
            {
                return;
            }
            
            // The terminal is looked up only by the first transaction's code; if it is missing, an
            // error is shown and none of the transactions are processed.
            if (Workstation.GetTerminal(_transactions.First().TransactionCodeId) == null)
            {
                _context.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Error,
                    SimpleLocalizerMixin.Loc("Processing is not available"),
                    SimpleLocalizerMixin.Loc("A refund is not completed via processing, there is no an available processing hardware for credit cards. To make the refund via processing, close an account withou saving, than correct the transaction of the machine with the processing settled"));
                return;
            }

            // The two pre-confirmed notifications are added only when the caller's container is
            // empty, so existing answers are kept.
            if (!Confirmations.Items.Any())
            {
                Confirmations.Items.Add(Notification.GetConfirmedNotification(FolioServiceConfirmationType.NoPostingRules));
		        Confirmations.Items.Add(Notification.GetConfirmedNotification(FolioServiceConfirmationType.TaxedPostingsNotAllowed));
            }

		    for (var i = 0; i < _transactions.Count; i++)
		    {
		        var tran = _transactions[i];
                ProcessTransaction(tran);
		    }
        }

        private void ProcessTransaction(Transaction tran)
        {
            // Transactions that never went through the terminal are skipped with a logged warning.
            if (tran.CreditCardOperations == null || !tran.CreditCardOperations.Any())
            {
                Log.WarnFormat("Транзакция {0} через процессинг не проводилась", tran.Id);
                return;
            }

            var creditCardOperation = tran.CreditCardOperations.First();
            // The correction is the folio transaction that points back to this one and is marked
            // as a manual correction; without it nothing is sent to the terminal.
            var corrTran = _folio.Transactions.FirstOrDefault(a => a.OriginTransactionId == tran.Id && a.IsManualCorrection);
            if (corrTran == null)
            {
                Log.WarnFormat("Для транзакции {0} не найдена корректирующая, операция через процессинг не проведена", tran.Id);
                return;
            }

            // The correction amount is negated, so a correction of -500 is authorized as 500,
            // using the auth code and references of the original card operation.
            var result = AuthorizeCreditCardOperation(
                _folio.Model,
                corrTran.TransactionCodeId,
                -corrTran.LocalCurrencyAmount,
                EquiringOperation.Sale,
                creditCardOperation.OperationType,
                creditCardOperation.AuthCode,
                creditCardOperation.ExtraTransactionId,
                creditCardOperation.PreauthReferenceNumber,
                null);
            // Slips are printed only on success, but the operation below is recorded either way so
            // failures are kept too.
            if (result.IsSuccess)
            {
                ProcessPrintSlips(corrTran.TransactionCodeId, result, _folio);
            }
            
            var fObj = new CreditCardOperation();
            UpdateCreditCardOperation(result, fObj);
            // A transaction without a folio pocket gives FolioId 0.
            fObj.FolioId = tran.FolioPocket?.FolioId ?? default(long);
            fObj.Transaction = corrTran.Model;
            CreditCardOperations.Add(fObj);
        }
    }
}
