/*
 * Two WPF multi-value converters take a transaction collection and a pocket from a multi-binding.
 * One filters the transactions down to that pocket, and the other formats that pocket's balance.
 * Both throw ArgumentException when the first value is not an IEnumerable<TransactionViewModel> or
 * the second is not a FolioPocketViewModel, and neither converts back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public class FolioPocketConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var all = values[0] as IEnumerable<TransactionViewModel>;
            if (all == null)
            {
                throw new ArgumentException("First parameter should be IEnumerable<TransactionViewModel>");
            }
            var pocket = values[1] as FolioPocketViewModel;
            if (pocket == null)
            {
                throw new ArgumentException("Second binding parameter should be of type FolioPocketViewModel");
            }
            // Matching is by pocket Id, and ToList materializes the result so the binding receives
            // a list rather than a deferred query.
            return all.Where(a => a.FolioPocket.Id == pocket.Id).ToList();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class FolioPocketConverterBalance : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var all = values[0] as IEnumerable<TransactionViewModel>;
            if (all == null)
            {
                throw new ArgumentException("First parameter should be IEnumerable<TransactionViewModel>");
            }

            var pocket = values[1] as FolioPocketViewModel;
            if (pocket == null)
            {
                throw new ArgumentException("Second binding parameter should be of type FolioPocketViewModel");
            }

            // A missing summary counts as zero for both not-loaded sums.
            var summary = pocket.FolioPocketSummary?.NotLoadedRevenueSum ?? 0;
            var summary2 = pocket.FolioPocketSummary?.NotLoadedPaymentsSum ?? 0;

            // Each transaction contributes its amount including children. For example, pocket
            // transactions of 100 and 40 with not-loaded revenue 20 and not-loaded payments 5 give
            // 165.
            var sum = all.Where(a => a.FolioPocket.Id == pocket.Id).Sum(t => t.LocalCurrencyAmountWithChildren) + summary + summary2;

            // The total is returned as formatted text in the pocket's local currency rather than
            // as a number.
            return new MoneyViewModel(pocket.Dictionaries, sum, pocket.LocalCurrencyId).ToString();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
