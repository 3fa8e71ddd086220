/*
 * Manages the contract list of a Folio entity. Items wraps every contract not marked deleted, and
 * is built lazily and cached. Add appends a new active contract to the model; Delete flags each
 * selected contract as deleted instead of removing it. Both then set Items to null, which raises a
 * change notification and forces the next read to rebuild from Model.Contracts. Deleted contracts
 * stay in the model list but are filtered out of the view.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Prism.Commands;
using Quirco.Common.Mvvm.Commands;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.Common.Accounting.Contracts {

    public class ContractsViewModel : ContextAwareViewModel<Torvitro.HMS.Entities.Folio> {

        private readonly ViewModelContext _context;

        public ContractsViewModel(Torvitro.HMS.Entities.Folio model, ViewModelContext context)
            : base(context) {

            _context = context;
            UpdateModel(model);
        }

        /// <summary>
        /// Counts active contracts among the visible items and returns 0 when there is no contract
        /// list. It is not re-notified when the list changes.
        /// </summary>
        public int ActiveCount { get => Items?.Count(x => x.IsActive) ?? 0; }

        #region CommandHolder
        private ObservableCollection<ICommand> _commands;

        public ObservableCollection<ICommand> Commands {
            // Created on first access in a fixed order: add, then delete.
            get => _commands ?? (_commands = InitializeCommands());
        }

        private ObservableCollection<ICommand> InitializeCommands() {
            return new ObservableCollection<ICommand> {
 CmdAddCommand, CmdDeleteCommand
            };
        }

        #endregion

        #region CmdAddCommand

        private NamedCommand _cmdAddCommand;

        public NamedCommand CmdAddCommand {
            get => _cmdAddCommand ??
                   (_cmdAddCommand =
                       new NamedCommand(Loc("Add new"), new DelegateCommand(CmdAddCommandExecute))
                           .WithIcon("\xf067").WithKind(CommandKind.Creating));
        }

        private void CmdAddCommandExecute() {

            // A folio may have no contract list yet, so one is created before the first add.
            if (Model.Contracts == null)
                Model.Contracts = new List<Contract>();

            // New contracts start active with an open date range, so the date properties on
            // ContractViewModel have a Range to read.
            Model.Contracts.Add(new Contract { Range = new OpenDateRange(), IsActive = true });
            // Clearing the cache rebuilds the wrappers from the model, so the new contract
            // appears. Existing wrappers and any selection made against them are replaced.
            Items = null;
        }
        #endregion
        #region CmdDeleteCommand

        private NamedCommand _cmdDeleteCommand;

        public NamedCommand CmdDeleteCommand {
            get => _cmdDeleteCommand ??
                   (_cmdDeleteCommand =
                       new NamedCommand(Loc("Delete"), new DelegateCommand(CmdDeleteCommandExecute))
                           .WithIcon("\xf014").WithKind(CommandKind.Deleting));
        }

        private void CmdDeleteCommandExecute() {

            foreach (var item in SelectedItems)
                item.Model.MarkDeleted(true);

            Items = null;
        }
        #endregion

        private ObservableCollection<ContractViewModel> _selectedItems;

        public ObservableCollection<ContractViewModel> SelectedItems {
            get => _selectedItems ?? (_selectedItems = new ObservableCollection<ContractViewModel>());
            set {
                _selectedItems = value;
                OnPropertyChanged("SelectedItems");
            }
        }

        private ObservableCollection<ContractViewModel> _items;

        public ObservableCollection<ContractViewModel> Items {
            get {

                // Returns null while the folio has no contract list, even if a cached collection
                // exists.
                return Model?.Contracts != null ?
                    _items ?? (_items =
                        new ObservableCollection<ContractViewModel>
                                (Model.Contracts.Where(x => !x.IsDeleted).Select(t =>
                                    new ContractViewModel(t, _context)))) : null;
            }
            set {
                _items = value;
                OnPropertyChanged("Items");
            }
        }
    }
}
