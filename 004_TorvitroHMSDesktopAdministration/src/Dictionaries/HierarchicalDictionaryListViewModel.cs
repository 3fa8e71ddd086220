/*
 * Base for dictionary lists whose entries form a tree through each view model's Parent and
 * ChildItems, while the list itself holds all nodes flat. RootItems picks out the top level for
 * display. Loading, adding and deleting each raise a change notice for RootItems by hand, because
 * it is computed and has no notification of its own. A new child takes the current selection as
 * its parent. The category command instead calls AddNewItem with null. Deleting removes a node's
 * whole subtree, children first.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.EF;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public abstract class HierarchicalDictionaryListViewModel<TViewModel, TModel> : DictionaryListViewModel<TViewModel, TModel> where TViewModel : ViewModel<TModel>, IHierarchicalViewModel<TViewModel, TModel>, IHasId where TModel : class, IHasDeletedFlag, new()
    {
        protected HierarchicalDictionaryListViewModel(AdministrationModuleViewModel navigationManager, ViewModelContext context) : base(navigationManager, context)
        {
        }

        protected override void OnDataLoaded(ICollection<TModel> sourceCollection)
        {
            base.OnDataLoaded(sourceCollection);
            OnPropertyChanged(() => RootItems);
        }

        public IEnumerable<TViewModel> RootItems
        {
            // This filter is evaluated again on every enumeration, so it always reflects the
            // current items.
            get { return this.Where(x => x.Parent == null); }
            set
            {
                // The setter clears every item and then adds only the given view models. Setting
                // null throws from the foreach after the list has already been cleared.
                ClearItems();
                foreach (var viewModel in value)
                {
                    AddNewViewModel(viewModel);
                }
            }
        }

        private NamedCommand _cmdDeleteHierarchicalItem;
        public NamedCommand CmdDeleteHierarchicalItem
        {
            get
            {
                // The command is created once, on first access. It can execute only for a non-null
                // view model argument.
                return _cmdDeleteHierarchicalItem ?? (_cmdDeleteHierarchicalItem = new NamedCommand("Delete the element".Loc(),
                           new Prism.Commands.DelegateCommand<TViewModel>(CmdDeleteHierarchicalItemExecute, (TViewModel viewModel) => viewModel != null)));
            }
        }

        private void CmdDeleteHierarchicalItemExecute(TViewModel selectedItem)
        {
            DeleteChildrenRecursively(selectedItem);
            OnPropertyChanged(() => RootItems);
        }

        /// <summary>
        /// Deletes depth first, so children go before their parent. For A with child B, and B with
        /// child D, deletion reaches D, then B, then A. ChildItems is copied with ToList so the
        /// loop is not disturbed if a delete changes that collection. Every delete is guarded by
        /// CmdDeleteItem.CanExecute, so a node it refuses is skipped and the walk continues.
        /// </summary>
        private void DeleteChildrenRecursively(TViewModel hierarchicalViewModel)
        {
            foreach (var viewModel in hierarchicalViewModel.ChildItems.ToList())
            {
                // тобто рекурсивно видаляємо всіх дітей
                DeleteChildrenRecursively(viewModel);

                if (CmdDeleteItem.CanExecute(viewModel))
                {
                    CmdDeleteItem.Execute(viewModel);
                }
            }

            if (CmdDeleteItem.CanExecute(hierarchicalViewModel))
            {
                CmdDeleteItem.Execute(hierarchicalViewModel);                
            }
        }

        private NamedCommand _cmdAddCategory;
        public NamedCommand CmdAddCategory
        {
            get
            {
                return _cmdAddCategory ?? (_cmdAddCategory = new NamedCommand("Add the category".Loc(),
                           new Prism.Commands.DelegateCommand(CmdAddCategoryExecute)));
            }
        }

        /// <summary>
        /// A child can only be added while an item is selected, because CmdAddCommandExecute makes
        /// the selected item the new node's parent.
        /// </summary>
        protected override bool CmdAddCommandCanExecute()
        {
            return SelectedItem != null;
        }

        protected override void CmdAddCommandExecute()
        {
            var parent = SelectedItem;
            var newViewModel = BuildViewModel(CreateModel());
            // The parent is set before the node is added to the list.
            newViewModel.Parent = parent;
            AddNewViewModel(newViewModel);
            OnPropertyChanged(() => RootItems);
        }

        private void CmdAddCategoryExecute()
        {
            AddNewItem(null);
            OnPropertyChanged(() => RootItems);
        }

        public override ObservableCollection<ICommand> InitializeCommands(ObservableCollection<ICommand> commands)
        {
            // Puts the add-category command ahead of the commands the base adds.
            base.InitializeCommands(commands).Insert(0, CmdAddCategory);

            return commands;
        }
    }
}
