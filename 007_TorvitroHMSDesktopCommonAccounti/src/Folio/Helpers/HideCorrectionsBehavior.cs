/*
 * Attaches to a DevExpress GridControl and hides some negative correction-split transaction rows
 * while the owning folio has ShowCorrections turned off. It hooks the grid's CustomRowFilter on
 * attach and unhooks it on detach. Rows that do not match keep the grid's normal filtering.
 */
using System.Linq;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Helpers
{
    public class HideCorrectionsBehavior : Behavior<GridControl>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.CustomRowFilter += AssociatedObjectOnCustomRowFilter;
        }

        private void AssociatedObjectOnCustomRowFilter(object sender, RowFilterEventArgs rowFilterEventArgs)
        {

            var tableView = sender as GridControl;

            // The grid's DataContext may be a folio or one of its pockets; with neither, or when
            // ShowCorrections is on, no row is hidden.
            var folioViewModel = tableView?.DataContext as FolioViewModel ??
                              ((tableView?.DataContext as FolioPocketViewModel)?.FolioViewModel);
            if (folioViewModel == null || folioViewModel.ShowCorrections)
            {
                return;
            }
            var row = tableView.GetRowByListIndex(rowFilterEventArgs.ListSourceRowIndex) as TransactionViewModel;
            TransactionViewModel originTransaction = null;
            if (row?.OriginTransactionId != null)
            {
                // The origin transaction is looked up among the folio's transactions, not only
                // those shown in this grid.
                originTransaction = folioViewModel.Transactions.FirstOrDefault(t => t.Id == row.OriginTransactionId);
            }
            // A row is hidden only if all three hold: it is a CorrectionSplit of kind
            // NegativeSplit, its code is revenue or a commission-to-transaction acquiring
            // operation, and its origin is either missing or on the same invoice.
            if (row != null && row.Kind == TransactionKind.CorrectionSplit && row.CorrectionKind == CorrectionKind.NegativeSplit)
            {
                if (row.TransactionCode.IsRevenue || row.TransactionCode.EquiringOperation == EquiringOperation.CommissionToTransaction)
                {
                    if (originTransaction == null || row.InvoiceId == originTransaction.InvoiceId)
                    {
                        rowFilterEventArgs.Visible = false;
                        // Setting Handled makes the grid use this Visible value.
                        rowFilterEventArgs.Handled = true;
                    }
                }
            }
        }

        protected override void OnDetaching()
        {
            // Unsubscribing here keeps the handler from outliving the behavior's attachment to the
            // grid.
            AssociatedObject.CustomRowFilter -= AssociatedObjectOnCustomRowFilter;
            base.OnDetaching();
        }

    }
}
