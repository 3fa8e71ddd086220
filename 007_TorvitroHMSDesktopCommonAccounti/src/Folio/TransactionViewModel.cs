/*
 * Wraps one folio transaction for a grid. Most members read model fields or look up dictionary
 * entries by id: currency, transaction code, discount, service item and tax. Setters write through
 * to the model and raise change notifications. Child rows are built lazily from the model's
 * non-deleted grouped transactions, and every "with children" total sums recursively over that
 * tree. The child cache is dropped whenever the model is replaced, so the totals follow the new
 * model. The tax comes from the posted tax reference when there is one, otherwise from the folio's
 * or the given tax schema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Common.Accounting.Invoice;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    /// <summary>
    /// One folio transaction as a grid row; amounts "with children" include the transactions
    /// grouped under it.
    /// </summary>
    public class TransactionViewModel : ContextAwareViewModel<Transaction>
    {
        /// <summary>
        /// Tax schema for the fallback in Tax. It is null when the pocket, its folio or its model
        /// is missing, and then Tax can only come from a posted tax reference.
        /// </summary>
        private readonly long? _taxSchemaId;
        /// <summary>
        /// Lazy cache of the child rows; null means not yet built. OnModelUpdated resets it.
        /// </summary>
        private List<TransactionViewModel> _transactionsInGroup;

        public TransactionViewModel(FolioPocketViewModel pocket, Transaction model, ViewModelContext context, InvoiceViewModel invoice = null)
            : base(context)
        {
            FolioPocket = pocket;
            Invoice = invoice;
            // The null-conditional chain gives no schema, instead of throwing, for a row built
            // without a pocket.
            _taxSchemaId = pocket?.FolioViewModel?.Model?.TaxSchemaId;
            UpdateModel(model);
        }

        /// <summary>
        /// A transaction outside any pocket (an invoice line); its tax is looked up in the given
        /// tax schema.
        /// </summary>
        public TransactionViewModel(long taxSchemaId, Transaction model, ViewModelContext context, InvoiceViewModel invoice)
            : base(context)
        {
            Invoice = invoice;
            _taxSchemaId = taxSchemaId;
            UpdateModel(model);
        }

        public FolioPocketViewModel FolioPocket { get; }

        public InvoiceViewModel Invoice { get; }

        public long Id => Model.Id;

        public string Name => Model.Name;

        public string NameHtml => Model.NameHtml;

        public string Comment
        {
            get { return Model.Comment; }
            // The value goes straight into the model with no validation before the notification.
            set
            {
                Model.Comment = value;
                OnPropertyChanged(nameof(Comment));
            }
        }

        /// <summary>
        /// Parsed again from the model's stored status on every read.
        /// </summary>
        public TransactionStatus Status => TransactionStatus.Parse(Model.Status);

        public TransactionKind Kind => Model.Kind;

        public CorrectionKind CorrectionKind => Model.CorrectionKind;

        public DateTime ScheduledDate => Model.ScheduledDate;

        public DateTime? PostedDate => Model.PostedDate;

        public decimal Quantity => Model.Quantity;

        public bool IsDeleted => Model.IsDeleted;

        public long? InvoiceId => Model.InvoiceId;

        public long? GroupTransactionId => Model.GroupTransactionId;

        public long? OriginTransactionId => Model.OriginTransactionId;

        public long TransactionCodeId => Model.TransactionCodeId;

        public DateTime CreatedDate => Model.CreatedDate;

        public TransactionCodeViewModel TransactionCode => Dictionaries.TransactionCode.Get(Model.TransactionCodeId);

        /// <summary>
        /// False when the transaction code is not found in the dictionary.
        /// </summary>
        public bool IsRevenue => TransactionCode?.IsRevenue ?? false;

        /// <summary>
        /// A transaction grouped under another one.
        /// </summary>
        public bool IsChild => Model.GroupTransactionId != null;

        /// <summary>
        /// Any kind other than None counts, whether manual or automatic.
        /// </summary>
        public bool IsCorrection => Model.CorrectionKind != CorrectionKind.None;

        public bool IsManualCorrection => Model.CorrectionKind == CorrectionKind.Manual;

        public bool IsAutoCorrection => Model.CorrectionKind == CorrectionKind.Automatically;

        public CurrencyViewModel TransactionCurrency => Dictionaries.Currency.Get(Model.TransactionCurrencyId);

        /// <summary>
        /// 'new' hides the base members of the same name, so this row reports the transaction's own
        /// local currency.
        /// </summary>
        public new CurrencyViewModel LocalCurrency => Dictionaries.Currency.Get(Model.LocalCurrencyId);

        public new long LocalCurrencyId => Model.LocalCurrencyId;

        public decimal LocalCurrencyAmount
        {
            get { return Model.LocalCurrencyAmount; }
            set
            {
                Model.LocalCurrencyAmount = value;
                OnPropertyChanged(nameof(LocalCurrencyAmount));
            }
        }

        /// <summary>
        /// Amount in the transaction currency.
        /// </summary>
        public decimal Amount
        {
            get { return Model.Amount; }
            set
            {
                Model.Amount = value;
                OnPropertyChanged(nameof(Amount));
            }
        }

        public decimal AmountBeforeDiscount => Model.AmountBeforeDiscount;

        public DiscountViewModel Discount => Dictionaries.Discount.Get(Model.DiscountId);

        public ServiceItemViewModel ServiceItem => Dictionaries.ServiceItem.Get(Model.ServiceItemId);

        public ServiceItemVariant ServiceItemVariant => Model.ServiceItemVariant;

        /// <summary>
        /// The last successful card operation of the transaction.
        /// </summary>
        public CreditCardOperation CreditCardOperation => Model.GetLastSuccessOperation();

        /// <summary>
        /// The tax included in the amount: the one the server posted, otherwise the first tax of
        /// the transaction code in the folio's tax schema.
        /// </summary>
        public TaxDefinitionViewModel Tax
        {
            get
            {
                // A posted tax reference takes precedence. The definition id is read through the
                // navigation property; when that is null, the dictionary is searched for the
                // definition that owns a tax transaction definition with this id.
                if (Model.IncludedTaxTransactionDefinitionId != null)
                {
                    var taxDefinitionId = Model.IncludedTaxTransactionDefinition?.TaxDefinitionId;
                    return taxDefinitionId != null
                        ? Dictionaries.TaxDefinition.Get(taxDefinitionId)
                        : Dictionaries.TaxDefinition.FirstOrDefault(d => d.Model.TaxTransactionDefinitions != null && d.Model.TaxTransactionDefinitions.Any(t => t.Id == Model.IncludedTaxTransactionDefinitionId));
                }
                // With no schema or no known transaction code there is no fallback, so there is no
                // tax.
                if (_taxSchemaId == null || TransactionCode == null)
                    return null;
                // Takes the first of the code's tax definitions for the schema on the scheduled
                // date; the result depends on the order GetTaxDefinitions returns.
                return Dictionaries.TaxDefinition.Get(TransactionCode.Model.GetTaxDefinitions(_taxSchemaId.Value, Model.ScheduledDate).FirstOrDefault());
            }
        }

        /// <summary>
        /// Built once per model. A null list in the model counts as empty, deleted children are
        /// skipped, and each child gets this row's pocket, context and invoice and builds its own
        /// group in turn.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public List<TransactionViewModel> TransactionsInGroup =>
            _transactionsInGroup ?? (_transactionsInGroup = (Model.TransactionsInGroup ?? new List<Transaction>())
                .Where(t => !t.IsDeleted)
                .Select(t => new TransactionViewModel(FolioPocket, t, Context, Invoice))
                .ToList());

        /// <summary>
        /// Recursive total. For example, a row of 100 with children of 20 and 5, where the 5 has a
        /// child of 1, gives 100 + 20 + (5 + 1) = 126. Deleted children are not counted because the
        /// list leaves them out.
        /// </summary>
        public decimal LocalCurrencyAmountWithChildren => Model.LocalCurrencyAmount + TransactionsInGroup.Sum(t => t.LocalCurrencyAmountWithChildren);

        public decimal LocalCurrencyAmountBeforeDiscountWithChildren => Model.LocalCurrencyAmountBeforeDiscount + TransactionsInGroup.Sum(t => t.LocalCurrencyAmountBeforeDiscountWithChildren);

        public decimal AmountWithChildren => Model.Amount + TransactionsInGroup.Sum(t => t.AmountWithChildren);

        /// <summary>
        /// The following members look at tax transactions instead of grouped ones. Only non-deleted
        /// dependants of kind Tax are added, and a null dependants list adds 0.
        /// </summary>
        public decimal IncludedTaxAmountWithChildren => Model.IncludedTaxAmount + TransactionsInGroup.Sum(t => t.IncludedTaxAmountWithChildren);

        /// <summary>
        /// The local amount with the added taxes charged on it (its tax transactions).
        /// </summary>
        public decimal LocalCurrencyAmountWithTax =>
            Model.LocalCurrencyAmount + (Model.DependantTransactions?.Where(t => t.Kind == TransactionKind.Tax && !t.IsDeleted).Sum(t => t.LocalCurrencyAmount) ?? 0m);

        /// <summary>
        /// The amount in the transaction currency, shown only when it is not the local one.
        /// </summary>
        public string ForeignCurrencyAmountFormatted =>
            Model.TransactionCurrencyId == Model.LocalCurrencyId
                ? null
                : new MoneyViewModel(Dictionaries, AmountWithChildren, Model.TransactionCurrencyId).ToString();

        /// <summary>
        /// Order of the row among the invoices' rows: later invoices first, unsaved ones by their
        /// creation time.
        /// </summary>
        public virtual long InvoiceOrderIndex
        {
            // Negating makes an ascending sort put later invoices first: ids 7 and 9 give -7 and
            // -9, so 9 comes first. Unsaved invoices have no id yet, so they use negated creation
            // ticks, which puts the later-created one first among them.
            get
            {
                if (Model.Invoice == null)
                    return 0;
                return Model.Invoice.IsNew ? -Model.Invoice.CreatedDate.Ticks : -Model.Invoice.Id;
            }
        }

        protected override void OnModelUpdated()
        {
            // Clearing the cache makes the next read of TransactionsInGroup, and of every total
            // built on it, rebuild from the new model. Without this, they would keep the old
            // model's children.
            _transactionsInGroup = null;
            base.OnModelUpdated();
        }
    }
}
