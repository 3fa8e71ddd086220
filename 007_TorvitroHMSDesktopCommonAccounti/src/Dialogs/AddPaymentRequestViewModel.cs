/*
 * Backs a dialog that adds a payment or refund to a folio by wrapping an AddPaymentRequest and
 * keeping its amount, transaction code, pocket, preauthorization and goods fields consistent. The
 * constructor seeds the code, pocket and detailed transactions from the folio's selected
 * transactions and then calls UpdateAmounts. Changing the transaction code, pocket or payment date
 * reruns UpdateAmounts, which totals either the detailed transactions or the pocket. When the code
 * uses a foreign currency, it also converts the goods figure into that currency. Several setters
 * regenerate PaymentName while it still equals the default name, and changing the card number or
 * code rebuilds the payment processor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
using Torvitro.HMS.Desktop.Common.Accounting.Preauthorization;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Folio.Preauthorization;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

#pragma warning disable 1591

namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
    public sealed class AddPaymentRequestViewModel : ContextAwareViewModel<AddPaymentRequest>
    {
        private string _emailOrPhone;
        private decimal? _goodsAmountInLocalCurrency;
        private MoneyViewModel _goodsAmount;
        /// <summary>
        /// Normally mirrors LocalCurrencyAmount, but UpdateAmounts can overwrite it with a
        /// foreign-currency figure so the two diverge.
        /// </summary>
        private decimal _sourceAmount;
        private MoneyViewModel _amount;
        private string _cardNo;
        /// <summary>
        /// While non-null, UpdateAmounts returns without recomputing anything, so the user's figure
        /// survives code, pocket and date changes.
        /// </summary>
        private decimal? _overridenAmount;
        private FolioPocketInfoViewModel _destinationPocket;
        private readonly PaymentProcessorFactory _processorFactory;
        private readonly IPaymentProcessingContext _paymentProcessingContext;
        private IPaymentProcessor _paymentProcessor;
        private PreauthInfoViewModel _selectedPreauthorizationInfo;
        private PreauthorizationsViewModel _preAuthInfo;
        /// <summary>
        /// Upper bound applied only when LocalCurrencyAmount is assigned; changing it does not
        /// clamp an amount already stored.
        /// </summary>
        private decimal? _maxAmount;
        private TransactionViewModel[] _detailedTransactions;

        public string EmailOrPhone
        {
            get { return _emailOrPhone; }
            set
            {
                _emailOrPhone = value; 
                OnPropertyChanged();
            }
        }

        public FolioViewModel Folio { get; }

        public int? GoodsCount { get; }

        public decimal? GoodsAmountInLocalCurrency
        {
            get { return _goodsAmountInLocalCurrency; }
            set
            {
                if (_goodsAmountInLocalCurrency == value)
                    return;
                _goodsAmountInLocalCurrency = value;
                OnPropertyChanged();
            }
        }

        public MoneyViewModel GoodsAmount
        {
            get { return _goodsAmount; }
            set
            {
                _goodsAmount = value;
                OnPropertyChanged();
            }
        }

        public decimal SourceAmount
        {
            get { return _sourceAmount; }
            set
            {
                if (_sourceAmount == value)
                    return;

                // The chained assignment stores the unclamped value here, while the
                // LocalCurrencyAmount setter may clamp Model.Amount: with MaxAmount 100, assigning
                // 150 leaves SourceAmount 150 and Model.Amount 100.
                _sourceAmount = LocalCurrencyAmount = value;
                OnPropertyChanged();
            }
        }

        public decimal LocalCurrencyAmount
        {
            get { return Model.Amount; }
            set
            {
                // Clamps to MaxAmount before comparing, so an over-limit entry is stored as the
                // cap.
                if (MaxAmount.HasValue && value > MaxAmount)
                    value = MaxAmount.Value;
                if (Model.Amount != value)
                {
                    // The default name depends on the amount's sign, so it is checked before the
                    // change; a name the user typed is left alone, while the default "Visa"
                    // becomes "(Refund) Visa" when the amount turns negative.
                    var defname = PaymentName == GetDefaultPaymentName();
                    Model.Amount = value;

                    if (defname)
                        PaymentName = GetDefaultPaymentName();

                    // Dropping the cached MoneyViewModel makes the Amount getter rebuild it from
                    // the new local amount on next read.
                    Amount = null;
                }
                OnPropertyChanged();
            }
        }

        [AffectedByProperties(nameof(LocalCurrencyAmount), nameof(SourceAmount))]
        public decimal? ChargeAmount
        {
            get
            {
                // Reports how much the source amount exceeds the goods total when paying for
                // detailed transactions; source 120 with goods 100 gives 20, and equal or smaller
                // amounts give null.
                if (DetailedTransactions != null && DetailedTransactions.Any()
                    && GoodsAmount != null && LocalCurrencyAmount >= 0
                    && SourceAmount > (GoodsAmount?.Amount ?? 0))
                    return SourceAmount - (GoodsAmount?.Amount);
                return null;
            }
        }

        public MoneyViewModel Amount
        {
            // Lazily built in the local currency and cleared by LocalCurrencyAmount whenever the
            // stored amount changes.
            get { return _amount ?? (_amount = new MoneyViewModel(Dictionaries, LocalCurrencyAmount, LocalCurrencyId)); }
            set
            {
                _amount = value;
                OnPropertyChanged();
            }
        }

        public string PaymentName
        {
            get { return Model.PaymentName; }
            set
            {
                if (Model.PaymentName == value)
                    return;

                Model.PaymentName = value;
                OnPropertyChanged();
            }
        }

        public DateTime? PaymentDate
        {
            get { return Model.PaymentDate; }
            set
            {
                Model.PaymentDate = value;
                OnPropertyChanged();
                // Recalculates because the payment date is the exchange-rate date used when
                // converting to the code's currency.
                UpdateAmounts();
            }
        }

        public string Comment
        {
            get { return Model.Comment; }
            set
            {
                if (Model.Comment == value)
                    return;

                Model.Comment = value;
                OnPropertyChanged();
            }
        }

        public string CardNo
        {
            get { return _cardNo; }
            set
            {
                _cardNo = value;
                OnPropertyChanged();
                // The processor is rebuilt on every card number change, even when the value is the
                // same.
                RecreatePaymentProcessor();
            }
        }

        public TransactionCodeViewModel TransactionCode
        {
            get { return Dictionaries.TransactionCode.Get(Model.TransactionCodeId); }
            set
            {
                // A null value always takes this branch, storing transaction code id 0 and
                // clearing PaymentKind.
                if (value == null || Model.TransactionCodeId != value.Id)
                {
                    var defname = PaymentName == GetDefaultPaymentName();
                    Model.TransactionCodeId = value?.Model.Id ?? 0;

                    if (defname)
                        PaymentName = GetDefaultPaymentName();

                    OnPropertyChanged();

                    // Clearing the cached preauthorization list makes PreauthInfo rebuild it for
                    // the new code on next read.
                    PreauthInfo = null;
                    if (value != null && value.EquiringOperation != EquiringOperation.Authorization)
                        PreauthorizationReferenceNumber = null;
                    if (value != null)
                    {
                        // AvailablePockets is evaluated for the new code here, so the default
                        // pocket must also be allowed by that code's pocket filter; assigning
                        // FolioPocket may itself run UpdateAmounts.
                        var ndp = AvailablePockets.FirstOrDefault(a => a.StandardFolioPocketId == value.DefaultFolioPocketId);
                        if (ndp != null)
                            FolioPocket = ndp;
                    }
                    Model.PaymentKind = value?.Model.PaymentKind;
                    // Cleared before UpdateAmounts so a cap left from earlier detailed
                    // transactions does not clamp the new total; UpdateAmounts sets it again when
                    // detailed transactions exist.
                    MaxAmount = null;
                    UpdateAmounts();

                    RecreatePaymentProcessor();
                }
            }
        }

        public decimal? OverridenAmount
        {
            get { return _overridenAmount; }
            set
            {
                _overridenAmount = value;
                if (_overridenAmount != null)
                {
                    // Only a non-null override is pushed into SourceAmount; setting it back to
                    // null leaves the amounts as they are until something calls UpdateAmounts.
                    SourceAmount = _overridenAmount.Value;
                }
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Recomputes local, source, maximum and goods amounts from either the detailed
        /// transactions or the selected pocket, then derives GoodsAmount in the transaction code's
        /// currency.
        /// </summary>
        void UpdateAmounts()
        {
            if (_overridenAmount != null)
                return;
            decimal totalAmount;
            if (Model.DetailedTransactions != null && Model.DetailedTransactions.Any())
            {
                // Assignment runs right to left, so SourceAmount's setter writes Model.Amount
                // first and LocalCurrencyAmount is then assigned the same sum.
                LocalCurrencyAmount = totalAmount = SourceAmount = Model.DetailedTransactions.IterateTransactionDetails().Sum(t => t.LocalCurrencyAmount);
                // With detailed transactions the payment cannot exceed their total, and the same
                // total becomes the goods figure.
                MaxAmount = GoodsAmountInLocalCurrency = totalAmount;

                // The pocket follows the first detailed transaction's pocket in the folio; a
                // change re-enters UpdateAmounts through the FolioPocket setter.
                FolioPocket = Folio.Transactions.FirstOrDefault(t => t.Id == Model.DetailedTransactions[0].Id)?.FolioPocket;
            }
            else
            {
                var curPocket = FolioPocket;
                // Without a pocket the current amount is kept; otherwise the pocket's transaction
                // sum is used, with the flag set only for meal-ticket codes.
                totalAmount = curPocket == null ? LocalCurrencyAmount : curPocket.GetTransactionsSum(TransactionCode != null && TransactionCode.PaymentKind == PaymentKind.MealTicket);
                LocalCurrencyAmount = totalAmount;
                SourceAmount = totalAmount;
            }

            // Conversion is needed only when the code names a currency other than the property's
            // local currency.
            if (TransactionCode?.Currency != null && TransactionCode.Currency.Id != Context.CurrentProperty.LocalCurrencyId)
            {
                if (GoodsAmountInLocalCurrency != null)
                {
                    // If every detail is already in the code's currency, their own amounts are
                    // summed and no rate is needed; otherwise the local goods total is converted
                    // at the payment date, or at the property's current date when none is set.
                    var am = Model.DetailedTransactions.IterateTransactionDetails().All(d => d.TransactionCurrencyId == TransactionCode.Currency.Id) ? 
                        Model.DetailedTransactions.IterateTransactionDetails().Sum(t => t.Amount) : Folio.FolioService.ConvertCurrency(new ConvertCurrencyRequest { Amount = GoodsAmountInLocalCurrency.Value, ExchangeRateDate = PaymentDate ?? Context.CurrentProperty.CurrentDate, FromCurrencyId = Context.CurrentProperty.LocalCurrencyId, ToCurrencyId = TransactionCode.Currency.Id });
                    GoodsAmount = new MoneyViewModel(Context.Dictionaries, am, TransactionCode.Currency.Id);
                    // SourceAmount now holds the foreign-currency figure. LocalCurrencyAmount keeps
                    // the local total.
                    _sourceAmount = am;
                    OnPropertyChanged(nameof(SourceAmount));
                }
                else
                    GoodsAmount = new MoneyViewModel(Context.Dictionaries, GoodsAmountInLocalCurrency ?? 0, Context.CurrentProperty.LocalCurrencyId);
            }
            else
                GoodsAmount = new MoneyViewModel(Context.Dictionaries, GoodsAmountInLocalCurrency ?? 0, Context.CurrentProperty.LocalCurrencyId);
        }

        [AffectedByProperties(nameof(TransactionCode))]
        public bool CanEditDate
        {
            get
            {
                // The date can be edited only for invoice, debtor transfer and voucher payment
                // types; without a code it is locked.
                if (TransactionCode != null)
                    return TransactionCode.PaymentType == PaymentType.Invoice
                       || TransactionCode.PaymentType == PaymentType.DebiterTransfer
                       || TransactionCode.PaymentType == PaymentType.Voucher;
                return false;
            }
        }

        [ChildViewModel]
        public FolioPocketInfoViewModel DestinationPocket
        {
            get { return _destinationPocket; }
            set
            {
                _destinationPocket = value;
                // The model keeps only the pocket id, or null when the destination is cleared.
                Model.DestinationPocketId = value?.FolioPocketId;
                OnPropertyChanged();
            }
        }

        public FolioPocketViewModel FolioPocket
        {
            // Single requires the stored id to be among the folio's available pockets; a missing
            // or duplicate id throws.
            get { return Model.FolioPocketId == null ? null : Folio.AvailablePockets.Single(a => a.Id == Model.FolioPocketId); }
            set
            {
                // Re-assigning the same pocket returns early, so UpdateAmounts is not triggered
                // again.
                if (Model.FolioPocketId == value?.Id)
                    return;

                Model.FolioPocketId = value?.Id;
                OnPropertyChanged();
                UpdateAmounts();
            }
        }

        [AffectedByProperties(nameof(TransactionCode))]
        public IEnumerable<FolioPocketViewModel> AvailablePockets
        {
            get
            {
                // For debtor transfers only non-cash transfer pockets are offered, and reading
                // this property moves FolioPocket to the first of them, or to null, when the
                // current pocket is not among them.
                if (TransactionCode != null && TransactionCode.PaymentType == PaymentType.DebiterTransfer)
                {
                    var protectedPockets = Folio.AvailablePockets.Where(a => a.IsNonCashTransfer).ToList();
                    if (!protectedPockets.Contains(FolioPocket))
                        FolioPocket = protectedPockets.FirstOrDefault();

                    return protectedPockets;
                }

                // Otherwise pockets are matched to the code's applicable pockets by standard
                // pocket id, and an empty list means no restriction.
                if (TransactionCode?.ApplicableFolioPockets != null &&
                    TransactionCode.ApplicableFolioPockets.Any() == true)
                    return
                        Folio.AvailablePockets.Where(
                            p => TransactionCode.ApplicableFolioPockets.Any(ap => ap.StandardFolioPocketId == p.StandardFolioPocketId));

                return Folio.AvailablePockets;
            }
        }

        [AffectedByProperties(nameof(LocalCurrencyAmount))]
        [UiAspect]
        public string Title
        {
            get { return LocalCurrencyAmount >= 0 ? "Add a payment".Loc() : "Refund".Loc(); }
        }

        /// <summary>
        /// Builds the default payment name from the code's name: authorization codes get a fixed
        /// suffix when a preauthorization reference number is set, other codes get a refund prefix
        /// when the local amount is negative.
        /// </summary>
        string GetDefaultPaymentName()
        {
            if (TransactionCode == null)
                return null;
            if (TransactionCode.EquiringOperation == EquiringOperation.Authorization)
            {
                if (!string.IsNullOrEmpty(PreauthorizationReferenceNumber))
                    return TransactionCode.Name + " (доб.)";
                else
                    return TransactionCode.Name;
            }
            return LocalCurrencyAmount >= 0 ? TransactionCode.Name : "(" + "Refund".Loc() + ") " + TransactionCode.Name;
        }

        [AffectedByProperties(nameof(TransactionCode))]
        public IPaymentProcessor PaymentProcessor
        {
            get { return _paymentProcessor; }
            // Only RecreatePaymentProcessor assigns this, and it does so after card number or code
            // changes.
            private set
            {
                _paymentProcessor = value;
                OnPropertyChanged();
            }
        }

        private void RecreatePaymentProcessor()
        {
            // With no code, the previous processor is kept rather than cleared.
            if (TransactionCode != null)
                PaymentProcessor = _processorFactory.CreatePaymentProcessor(TransactionCode, _paymentProcessingContext);
        }

        public PreauthInfoViewModel SelectedPreauthorizationInfo
        {
            get { return _selectedPreauthorizationInfo; }
            set
            {
                // Compared by reference, so re-selecting the same item does not re-copy its fields
                // over user edits.
                if (!ReferenceEquals(_selectedPreauthorizationInfo, value))
                {
                    PreauthorizationReferenceNumber = value?.PreauthorizationReferenceNumber;
                    AuthCode = value?.AuthCode;
                    // The invoice number comes from the earliest card operation, by id, of the
                    // preauthorization's first transaction; the card hash comes from the earliest
                    // such operation that has a non-empty hash.
                    InvoiceNumber = value?.Model?.Transactions?.FirstOrDefault()?.CreditCardOperations?.OrderBy(t => t.Id).FirstOrDefault()?.InvoiceNumber;
                    CardHash = value?.Model?.Transactions?.FirstOrDefault()?.CreditCardOperations?.OrderBy(t => t.Id)
                        .FirstOrDefault(p => !string.IsNullOrEmpty(p.CardHash))?.CardHash;
                    // Stored after the copied fields are set, so listeners see the new selection
                    // only once its details are in the model.
                    _selectedPreauthorizationInfo = value;
                    OnPropertyChanged();
                }
            }
        }

        public string InvoiceNumber
        {
            get { return Model.InvoiceNumber; }
            set
            {
                if (Model.InvoiceNumber != value)
                {
                    Model.InvoiceNumber = value;
                    OnPropertyChanged();
                }
            }
        }

        public string CardHash
        {
            get { return Model.CardHash; }
            set
            {
                if (Model.CardHash != value)
                {
                    Model.CardHash = value;
                    OnPropertyChanged();
                }
            }
        }

        public string PreauthorizationReferenceNumber
        {
            get { return Model.PreauthReferenceNumber; }
            set
            {
                if (Model.PreauthReferenceNumber != value)
                {
                    // The default name of authorization codes depends on whether a reference
                    // number is present, so it is checked before the change.
                    var defname = PaymentName == GetDefaultPaymentName();
                    Model.PreauthReferenceNumber = value;

                    if (defname)
                        PaymentName = GetDefaultPaymentName();

                    OnPropertyChanged();
                }
            }
        }

        public string AuthCode
        {
            get { return Model.AuthCode; }
            set
            {
                if (Model.AuthCode != value)
                {
                    Model.AuthCode = value;
                    OnPropertyChanged();
                }
            }
        }

        [UiAspect]
        public PreauthorizationsViewModel PreauthInfo
        {
            // Built lazily for the current folio and code; the TransactionCode setter nulls it so
            // the list follows the code.
            get { return _preAuthInfo ?? (_preAuthInfo = new PreauthorizationsViewModel(Context, Folio.Model, TransactionCode)); }
            set
            {
                _preAuthInfo = value;
                OnPropertyChanged();
            }
        }

        public decimal? MaxAmount
        {
            get { return _maxAmount; }
            set
            {
                if (_maxAmount == value)
                    return;

                _maxAmount = value;
                OnPropertyChanged();
            }
        }

        public string FooterMessage { get; }

        public TransactionViewModel[] DetailedTransactions
        {
            get { return _detailedTransactions; }
            set
            {
                _detailedTransactions = value;
                // The value must not be null, since Select throws on null; the entity models are
                // copied into the request, and no change notification is raised.
                Model.DetailedTransactions = value.Select(t => t.Model).ToArray();
            }
        }

        public AddPaymentRequestViewModel(FolioViewModel folio, AddPaymentRequest model, ViewModelContext context,
            PaymentProcessorFactory processorFactory, IPaymentProcessingContext paymentProcessingContext)
            : base(context)
        {
            Folio = folio;
            _processorFactory = processorFactory;
            _paymentProcessingContext = paymentProcessingContext;
            // Loads the request model first, because every setter below reads or writes Model.
            UpdateModel(model);

            if (folio.SelectedTransactions != null && folio.SelectedTransactions.Any())
            {
                var preauthTransactions = folio.SelectedTransactions.Where(st => st.CreditCardOperation != null
                                                                                 && st.TransactionCode.EquiringOperation == EquiringOperation.Authorization).ToList();
                if (preauthTransactions.Any())
                {
                    // Selected card transactions made with authorization codes switch the dialog
                    // to the first capture payment code, then preselect the first preauthorization
                    // awaiting capture whose reference matches one of them.
                    TransactionCode = Folio.AvailablePaymentCodes.OfType<TransactionCodeViewModel>().FirstOrDefault(pc => pc.EquiringOperation == EquiringOperation.Capture);
                    // PreauthInfo is read after the code change, so the list is rebuilt for the
                    // capture code.
                    PreauthorizationReferenceNumber = PreauthInfo.Items
                        .FirstOrDefault(itm => itm.Status == PreauthorizationStatus.AwaitsCapture && preauthTransactions.Any(t => t.CreditCardOperation.PreauthReferenceNumber == itm.PreauthorizationReferenceNumber))
                        ?.PreauthorizationReferenceNumber;
                }

                // Detailed transactions are set only if an active invoice type with the system
                // code "EF" exists, or else one with detailed fiscalization.
                var pt = Dictionaries.InvoiceType.GetAllActive().FirstOrDefault(it => it.SystemCode == "EF") ??
                          Dictionaries.InvoiceType.GetAllActive().FirstOrDefault(it => it.DetailedFiscalization);
                if (pt != null)
                {
                    // Keeps selected transactions that are not deleted, not automatic corrections
                    // and not yet invoiced.
                    var ts = Folio.SelectedTransactions.Where(t => !t.IsDeleted && (!t.IsCorrection || t.IsManualCorrection) && t.InvoiceId == null && t.Invoice == null).ToList();
                    DetailedTransactions = ts.ToArray();
                }
            }
            else
            {
                // With no selection, the first pocket by sort order with a positive balance
                // excluding preauthorizations is chosen, falling back to the folio's default
                // pocket.
                FolioPocket = Folio.Pockets.OrderBy(p => p.Model.SortOrder).FirstOrDefault(p => p.BalanceWithoutPreauth?.Amount > 0) ??
                              Folio.DefaultPocket;
            }
            // Counts detail lines whose transaction code is a revenue code; unknown codes count as
            // non-revenue.
            if (Model.DetailedTransactions != null)
                GoodsCount =
                    Model.DetailedTransactions.IterateTransactionDetails()
                        .Count(t => Dictionaries.TransactionCode.Get(t.TransactionCodeId)?.IsRevenue ?? false);

            // Runs last so the amounts reflect the code, pocket and detailed transactions chosen
            // above.
            UpdateAmounts();
        }
    }
}
