/*
 * Builds a modal voucher-creation dialog that returns a nullable bool. It wraps each shared
 * booking item in its own view model and hands each one the same context, dictionaries and folio
 * service.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;

namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
    public class VoucherSyncDialogViewModel : BaseModalDialogViewModel<bool?>
    {
        public DictionaryRegistry Dictionaries { get; }

        public VoucherSyncDialogViewModel(ViewModelContext context, DictionaryRegistry dictionaries, IFolioServiceAsync folioService, SyncVouchersSharedBookingItem[] sharedBookingItems)
            : base("Создание путёвок")
        {
            Dictionaries = dictionaries;

            // The create button is passed true and marked primary, and the cancel button is passed
            // false, matching the dialog's bool? result type.
            this.WithButton("Создать", true, CommandKind.Primary);
            this.WithButton("Отменить", false);
            SharedBookingItems = new ObservableCollection<SyncVouchersSharedBookingItemViewModel>(
                sharedBookingItems.Select(sbi => new SyncVouchersSharedBookingItemViewModel(context, dictionaries, folioService, sbi)));
        }

        public ObservableCollection<SyncVouchersSharedBookingItemViewModel> SharedBookingItems { get; set; }
    }
}
