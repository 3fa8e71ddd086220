/*
 * Lets the user drag transactions between pockets of one folio in DevExpress grids. DragOver
 * allows a drop only when both grids are bound to different FolioPocketViewModel instances that
 * share the same FolioViewModel. Drop repeats that check and then asks the folio to transfer the
 * dragged rows into the target pocket.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Views.Behaviors
{
    using BL.Contracts.Folio;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Grid.DragDrop;
    using Entities;
    using Quirco.Common.Mvvm.Notifications;
    using Quirco.SimpleLocalizer;
    using System.Linq;

    public class TransactionDragDropBehavior : GridDragDropManager
    {
        public TransactionDragDropBehavior()
        {
            Drop += OnDrop;
            // The StartDrag handler is empty, so dragging starts with the manager's default
            // behaviour.
            StartDrag += OnStartDrag;

            DragOver += OnDragOver;
        }

        private void OnDragOver(object sender, GridDragOverEventArgs e)
        {
            // Drop repeats this same condition; change both together so the cursor feedback
            // matches what a drop does.
            var sourceViewModel = (e.SourceControl.DataContext as FolioPocketViewModel);
            if (sourceViewModel != null)
            {
                var targetViewModel = e.GridControl.DataContext as FolioPocketViewModel;
                if (targetViewModel != null
                    && !Equals(sourceViewModel, targetViewModel)
                    && Equals(sourceViewModel.FolioViewModel, targetViewModel.FolioViewModel))
                {
                    e.AllowDrop = true;
                }
                else
                {
                    e.AllowDrop = false;
                }
            }
            else
            {
                e.AllowDrop = false;
            }
        }

        private void OnStartDrag(object sender, GridStartDragEventArgs e)
        {
        }

        private void OnDrop(object sender, GridDropEventArgs e)
        {
            var sourceViewModel = (e.SourceControl.DataContext as FolioPocketViewModel);
            if (sourceViewModel != null)
            {
                var targetViewModel = e.GridControl.DataContext as FolioPocketViewModel;
                if (targetViewModel != null
                    && !Equals(sourceViewModel, targetViewModel)
                    && Equals(sourceViewModel.FolioViewModel, targetViewModel.FolioViewModel))
                {
                    var folio = sourceViewModel.FolioViewModel;
                    // The instruction sets only the destination standard pocket; any transfer
                    // error is shown to the user as an error notification.
                    folio.TransferTransactions(
                        new TransferTransactionsRequest
                        {
                            PropertyId = folio.Owner.PropertyId,
                            Transactions =
                                e.DraggedRows.Cast<TransactionViewModel>()
                                .Select(t=>t.Model).ToList(),
                            Instruction = new AutoTransferInstruction
                            {
                                DestinationStandardFolioPocketId = targetViewModel.Model.StandardFolioPocketId
                            }
                        }, null, ex =>
                        {
                            folio.Context.NotificationsManager.Show(NotificationLevel.Error, "Transfer error".Loc(), ex.Message);
                            return true;
                        });
                }
            }
            // The drop is marked handled even when no transfer was requested, so the grid's
            // default drop handling never runs.
            e.Handled = true;
        }
    }
}
