/*
 * Chooses the cell template of an amount column in a DevExpress grid by the sign of the row's
 * LocalCurrencyAmount. Rows that cannot be read as a transaction get the positive template.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Helpers
{
    public class AmountTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PositiveAmountTemplate { get; set; }

        public DataTemplate NegativeAmountTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // базовая заглушка для случая когда в колонку не успели записать значение
            if (item == null)
            {
                // A null item, which can occur before the cell has a value, falls back to the
                // positive template.
                return PositiveAmountTemplate;
            }

            var gridCellData = item as GridCellData;

            if (gridCellData == null)
            {
                return PositiveAmountTemplate;
            }

            // The transaction comes from the cell's row data; any other row type gets the positive
            // template.
            var transaction = gridCellData.RowData.Row as TransactionViewModel;

            if (transaction == null)
            {
                return PositiveAmountTemplate;
            }

            // Zero counts as positive, so 0 uses PositiveAmountTemplate and -0.01 uses
            // NegativeAmountTemplate.
            if (transaction.LocalCurrencyAmount >= 0)
            {
                return PositiveAmountTemplate;
            }

            return NegativeAmountTemplate;
        }
    }
}
