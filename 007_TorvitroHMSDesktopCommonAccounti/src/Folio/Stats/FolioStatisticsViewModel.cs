/*
 * Computes folio totals once, in the constructor, from a FolioViewModel's processed transactions.
 * Each transaction adds its local-currency amount, children included, to the revenue or payment
 * total, and may also add to the incremental-correction or preauthorization totals. Non-correction
 * transactions are also bucketed by revenue type or payment type. Folio sums that were not loaded
 * are added to the two main totals at the end. All values stay fixed after construction.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Stats
{
    using Entities;
    using Entities.Dictionaries;
    using Infrastructure.Dictionaries;
    using Infrastructure.ViewModels;
    using Quirco.Common.Mvvm.ViewModels;
    using System.Collections.Generic;
    using System.Linq;

    public class FolioStatisticsViewModel
    {
        public FolioStatisticsViewModel(FolioViewModel viewModel)
        {
            var dictionaries = viewModel.Dictionaries;
            var currencyId = viewModel.Context.CurrentProperty.LocalCurrencyId;
            // Only processed transactions count; the filter is lazy and is enumerated once by the
            // loop.
            var loadedTransactions = viewModel.Transactions.Where(t => t.Status == TransactionStatus.Processed);
            RevenueSum = new MoneyViewModel(dictionaries, 0, currencyId);
            PaymentsSum = new MoneyViewModel(dictionaries, 0, currencyId);
            CorrectionsSum = new MoneyViewModel(dictionaries, 0, currencyId);
            ActivePreauthorizations = new MoneyViewModel(dictionaries, 0, currencyId);
            ConsumedPreauthorizations = new MoneyViewModel(dictionaries, 0, currencyId);
            GroupedByPaymentType = new Dictionary<string, MoneyViewModel>();
            GroupedByRevenueType = new Dictionary<string, MoneyViewModel>();
            foreach (var transaction in loadedTransactions)
            {
                // Each transaction goes into exactly one of the two main totals.
                if (transaction.TransactionCode.IsRevenue)
                {
                    RevenueSum.AddToAmount(transaction.LocalCurrencyAmountWithChildren);
                }
                else
                {
                    PaymentsSum.AddToAmount(transaction.LocalCurrencyAmountWithChildren);
                }
                // Only incremental summary corrections count here, and they are still included in
                // the revenue or payment total above.
                if (transaction.TransactionCode.EquiringOperation == EquiringOperation.CorrectSummary && transaction.CorrectionKind == CorrectionKind.Incremental)
                {
                    CorrectionsSum.AddToAmount(transaction.LocalCurrencyAmountWithChildren);
                }
                // The else-if means a sale is checked for a consumed preauthorization only when
                // the transaction is not an original preauthorization.
                if (transaction.TransactionCode.EquiringOperation == EquiringOperation.AuthorizeOnly && transaction.Kind == TransactionKind.Original && transaction.CorrectionKind == CorrectionKind.Original)
                {
                    ActivePreauthorizations.AddToAmount(transaction.LocalCurrencyAmountWithChildren);
                }
                else if (transaction.TransactionCode.EquiringOperation == EquiringOperation.Sale)
                {
                    //Списание по претавторизированной карте?
                    if (transaction.Model.CreditCardOperations != null && transaction.Model.CreditCardOperations.Any(cc => !string.IsNullOrEmpty(cc.PreauthReferenceNumber)))
                    {
                        ConsumedPreauthorizations.AddToAmount(transaction.LocalCurrencyAmountWithChildren);
                    }
                }

                // Corrections still count in the totals above but are kept out of both groupings.
                if (transaction.IsCorrection)
                {
                    continue;
                }

                var groupedBy = transaction.TransactionCode.IsRevenue ? GroupedByRevenueType : GroupedByPaymentType;
                // The key is the revenue type name or the matching payment type's display name; a
                // payment type with no dictionary entry yields null.
                var kind = transaction.TransactionCode.IsRevenue
                    ? transaction.TransactionCode.RevenueType.Name
                    : dictionaries.PaymentType.FirstOrDefault(
                        pt => transaction.TransactionCode.PaymentType == pt.Key)?.DisplayName;
                MoneyViewModel value;
                // A null key becomes "-" for both lookup and insert, so every unnamed kind shares
                // one bucket and Dictionary never gets a null key.
                if (!groupedBy.TryGetValue(kind??"-", out value))
                {
                    value = new MoneyViewModel(dictionaries, 0, currencyId);
                    groupedBy.Add(kind ?? "-", value);
                }
                value.AddToAmount(transaction.LocalCurrencyAmountWithChildren);
            }

            // Unloaded sums reach only the two main totals, so the groupings and the
            // preauthorization figures cover loaded transactions alone.
            RevenueSum.AddToAmount(viewModel.FolioNotLoadedRevenueSum);
            PaymentsSum.AddToAmount(viewModel.FolioNotLoadedPaymentsSum);
        }

        public bool HasPreauth
        {
            get
            {
                // True when either preauthorization total is nonzero.
                return (this.ActivePreauthorizations != null && this.ActivePreauthorizations.Amount != 0) || (this.ConsumedPreauthorizations != null && this.ConsumedPreauthorizations.Amount != 0);
            }
        }

        public MoneyViewModel RevenueSum { get; }

        public MoneyViewModel PaymentsSum { get; }

        public MoneyViewModel CorrectionsSum { get; }

        public MoneyViewModel ActivePreauthorizations { get; }

        public MoneyViewModel ConsumedPreauthorizations { get; }

        public Dictionary<string, MoneyViewModel> GroupedByPaymentType { get; }

        public Dictionary<string, MoneyViewModel> GroupedByRevenueType { get; }
    }
}
