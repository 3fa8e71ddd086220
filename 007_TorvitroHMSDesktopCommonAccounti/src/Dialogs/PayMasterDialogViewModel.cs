/*
 * Prepares a transfer dialog that lists candidate destination folios and preselects those with a
 * positive balance, passing the request and the apply callback to the base operation class.
 * IncludeUnprocessed exposes the request's TransferUnprocessed flag, and failures during apply are
 * reported as an error notification.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;

namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
    public class PayMasterDialogViewModel : FolioDialogOperationViewModel<MassTransferRequest>
    {

        public ObservableCollection<FolioInfoViewModel> SelectedItems { get; }
        
        public PayMasterDialogViewModel(FolioViewModel folio, MassTransferRequest request, System.Func<FolioDialogOperationViewModel<MassTransferRequest>, MassTransferRequest, System.Func<System.Exception, bool>, bool> applyAction) : base(folio, request, applyAction)
        {
            var folios = Folio.AvailableDestinationFolios;
            // Drops the current folio, keeps one entry per GenericNo (the first one encountered)
            // and sorts by GenericNo, so duplicates in AvailableDestinationFolios appear only
            // once.
            Folios = new ObservableCollection<FolioInfoViewModel>(folios.Where(f=> f.GenericNo != Folio.GenericNo).GroupBy(r => r.GenericNo).Select(r => r.First()).OrderBy(r=> r.GenericNo));
            SelectedItems = new ObservableCollection<FolioInfoViewModel>(Folios.Where(f=> f.Balance.Amount > 0m));
        }

        public ObservableCollection<FolioInfoViewModel> Folios { get; }

        public bool IncludeUnprocessed
        {
            // With no DataContext the flag reads false, and assignments are ignored without
            // raising a change notification.
            get { return DataContext?.TransferUnprocessed ?? false; }
            set
            {
                if (DataContext != null)
                {
                    DataContext.TransferUnprocessed = value;
                    OnPropertyChanged();
                }
            }
        }

        public override string Title => Loc("Pay master");

        protected override bool OnApplyException(System.Exception e)
        {
            Folio.Context.NotificationsManager.Show(logLevel: Quirco.Common.Mvvm.Notifications.NotificationLevel.Error, notificationTitle: Loc("Error on transfer"), notificationMessage: e.Message);
            return true;
        }
    }
}
