/*
 * Dialog that lists items and closes as soon as one is picked, so picking an item is the
 * confirmation and Cancel is the only button.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dialogs.ItemSelect
{
    public class ItemSelectDialogViewModel : BaseModalDialogViewModel<bool?>
    {
        private DialogItemViewModel _selectedItem;

        public ObservableCollection<DialogItemViewModel> Items { get; }

        public DialogItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
                // Any assignment, including null from a cleared selection, closes the dialog with
                // a true result; callers read SelectedItem afterwards.
                CmdCloseDialogExecute(true);
            }
        }

        public ItemSelectDialogViewModel(string title, IEnumerable<DialogItemViewModel> items) : base(title)
        {
            Items = new ObservableCollection<DialogItemViewModel>(items);
            // This assignment sets the field directly, so the close command is not called
            // during construction.
            _selectedItem = null;
            WithButton(SimpleLocalizerMixin.Loc("Cancel"), false, CommandKind.Cancel, true, false);
            // The message text is passed as is rather than through Loc, and it is the same for
            // every title.
            WithMessage("Укажите тип вложения");
        }

    }
}
