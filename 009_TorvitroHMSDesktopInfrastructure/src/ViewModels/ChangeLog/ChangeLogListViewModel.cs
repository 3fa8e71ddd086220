/*
 * Wraps a sequence of change log entries in item view models and tracks one selected entry. Each
 * non-null selection is passed to the owning history view model to be shown, and the previous/next
 * commands move the selection by position in the list. Activate selects the last entry when
 * nothing is selected yet; otherwise it shows the current one again.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels.ChangeLog
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;

    using Quirco.Common.Entities.Logging;
    using Quirco.Common.Mvvm.Commands;
    using Quirco.SimpleLocalizer;

    using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

    using Prism.Commands;

    /// <summary>
    /// Модель списка записей в логе изменений
    /// </summary>
    public class ChangeLogListViewModel : ObservableCollection<ChangeLogItemViewModel>
    {
        private readonly IHistoryAwareViewModel _historyViewModel;
        private ChangeLogItemViewModel _selectedItem;
        private NamedCommand _cmdPrev;
        private NamedCommand _cmdNext;

        /// <summary>
        /// Items keep the order the sequence yields them, so "previous" and "next" follow that
        /// order. The owner is kept so it can be told about every later selection.
        /// </summary>
        public ChangeLogListViewModel(IHistoryAwareViewModel historyViewModel, IEnumerable<BaseEntityChangeLogEntry> list)
        {
            _historyViewModel = historyViewModel;
            foreach (var item in list)
            {
                Add(new ChangeLogItemViewModel(item));
            }
        }

        /// <summary>
        /// Выбранный элемент списка
        /// </summary>
        public ChangeLogItemViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                // A null selection still notifies bindings and refreshes both commands, but the
                // owner is not told.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SelectedItem)));
                if (_selectedItem != null)
                {
                    _historyViewModel.ShowChangeLogItem(value);
                }
                // Both commands must re-query, because whether they are enabled depends on the new
                // index.
                CmdNext.RaiseCanExecuteChanged();
                CmdPrev.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Команда перехода к предыдущему элементу истории
        /// </summary>
        public NamedCommand CmdPrev => _cmdPrev ?? (_cmdPrev = new NamedCommand(SimpleLocalizerMixin.Loc("To previous version"), new DelegateCommand(CmdPrevExecute, CmdPrevCanExecute)).WithIcon("\uF060"));

        /// <summary>
        /// Команда перехода к следующему элементу истории
        /// </summary>
        public NamedCommand CmdNext => _cmdNext ?? (_cmdNext = new NamedCommand(SimpleLocalizerMixin.Loc("To next version"), new DelegateCommand(CmdNextExecute, CmdNextCanExecute)).WithIcon("\uF061"));

        private void CmdPrevExecute()
        {
            // IndexOf gives -1 when nothing is selected, so this does nothing.
            var i = IndexOf(_selectedItem);
            if (i > 0)
            {
                i--;
                SelectedItem = this[i];
            }
        }

        private bool CmdPrevCanExecute()
        {
            // With nothing selected the index is -1, so Prev stays disabled.
            return IndexOf(_selectedItem) > 0;
        }

        private void CmdNextExecute()
        {
            var i = IndexOf(_selectedItem);
            if (i < Count - 1)
            {
                i++;
                SelectedItem = this[i];
            }
        }

        private bool CmdNextCanExecute()
        {
            // With nothing selected and at least one item, -1 < Count - 1 holds, so Next is
            // enabled and moves to index 0. With an empty list -1 < -1 is false.
            return IndexOf(_selectedItem) < Count - 1;
        }

        /// <summary>
        /// Вызывается при активации журнала изменений
        /// </summary>
        public void Activate()
        {
            // First activation chooses the last entry, and the setter then shows it.
            if (_selectedItem == null)
            {
                if (this.Any())
                {
                    SelectedItem = this.Last();
                }
            }
            else
            {
                _historyViewModel.ShowChangeLogItem(_selectedItem);
            }
        }
    }
}
