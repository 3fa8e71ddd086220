/*
 * Modal dialog view model, with a localized title and buttons, that lets the user pick one item
 * from a quota's contract items. Its result type is a nullable bool, and the chosen item is
 * exposed through SelectedItem with change notification for binding.
 */
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using System.Collections.Generic;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.Common.Booking.Quotas
{
    public class MoveToContractViewModel : BaseModalDialogViewModel<bool?>
    {
        private readonly QuotaViewModel _quota;
        private QuotaItemViewModel _selectedItem;

        public MoveToContractViewModel(QuotaViewModel quota) : base(Loc("Move to other contract"))
        {
            _quota = quota;
            // Move passes true and is the default button; Cancel passes false and is the cancel
            // button.
            WithButton(Loc("Move"), true, CommandKind.Production, isDefault: true);
            WithButton(Loc("Cancel"), false, CommandKind.Technical, isCancel: true);
        }

        /// <summary>
        /// Read from the quota on every access, so it reflects the quota's current ContractItems.
        /// </summary>
        public IEnumerable<QuotaItemViewModel> Items => _quota.ContractItems;

        public QuotaItemViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                OnPropertyChanged();
            }
        }
    }
}
