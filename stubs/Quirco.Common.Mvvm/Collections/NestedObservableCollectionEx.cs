// Stand-in for the Quirco MVVM framework: observable collection of view models kept in step with
// a collection of models (adding, deleting and selection included).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Prism.Commands;
using Quirco.Common.EF;
using Quirco.Common.Mvvm.ViewModels;

namespace Quirco.Common.Mvvm.Collections
{
    public class NestedObservableCollectionEx<TModel, TViewModel> : ObservableCollection<TViewModel>, ISupportChangeTrackingCollection, ISelectionAware
        where TViewModel : IHasModel<TModel>
    {
        private TViewModel _selectedItem;
        private ICommand _cmdAddItem;
        private DelegateCommand<TViewModel> _cmdDeleteItem;
        private ICommand _cmdDeleteSelectedItem;
        private bool _synchronizing;
        private bool _rebuilding;

        /// <summary>
        /// The view models are built by Initialize, once the derived list is ready to build them
        /// (a lazily initialized list builds them when its models are set).
        /// </summary>
        protected NestedObservableCollectionEx(ICollection<TModel> models, bool lazyInitialization = false)
        {
            ManagedCollection = models ?? new List<TModel>();
            SelectedItems = new ObservableCollection<TViewModel>();
            SelectedItems.CollectionChanged += OnSelectedItemsChanged;
        }

        /// <summary>
        /// Builds the view models of the models.
        /// </summary>
        public void Initialize()
        {
            Rebuild();
        }

        /// <summary>
        /// The models behind the view models; deleted-flag models stay here after their view model
        /// is removed, so a save sends them as deleted.
        /// </summary>
        public ICollection<TModel> ManagedCollection { get; private set; }

        public ObservableCollection<TViewModel> SelectedItems { get; }

        public TViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (Equals(_selectedItem, value))
                    return;
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
                (_cmdDeleteSelectedItem as DelegateCommand)?.RaiseCanExecuteChanged();
                (_cmdDeleteSelectedItem as Commands.NamedCommand)?.RaiseCanExecuteChanged();
            }
        }

        public event EventHandler SelectedItemChanged;

        object ISelectionAware.SelectedItem => SelectedItem;

        /// <summary>
        /// Adds a new item; an owner may put its own command (a named one, with permissions) here.
        /// </summary>
        public ICommand CmdAddItem
        {
            get { return _cmdAddItem ?? (_cmdAddItem = new DelegateCommand<object>(o => AddNewItem(), o => CmdAddItemCanExecute())); }
            set { _cmdAddItem = value; }
        }

        /// <summary>
        /// Deletes the given item; an owner may put its own command here.
        /// </summary>
        public DelegateCommand<TViewModel> CmdDeleteItem
        {
            get { return _cmdDeleteItem ?? (_cmdDeleteItem = new DelegateCommand<TViewModel>(CmdDeleteItemExecute, vm => vm != null)); }
            set { _cmdDeleteItem = value; }
        }

        public ICommand CmdDeleteSelectedItem
        {
            get { return _cmdDeleteSelectedItem ?? (_cmdDeleteSelectedItem = new DelegateCommand(() => CmdDeleteItemExecute(SelectedItem), CmdDeleteSelectedItemCanExecute)); }
            set { _cmdDeleteSelectedItem = value; }
        }

        protected virtual bool CmdAddItemCanExecute()
        {
            return true;
        }

        protected virtual bool CmdDeleteSelectedItemCanExecute()
        {
            return SelectedItem != null;
        }

        protected virtual TViewModel BuildViewModel(TModel model)
        {
            throw new NotSupportedException("No view model builder for " + typeof(TViewModel).Name);
        }

        protected virtual TModel CreateModel()
        {
            return Activator.CreateInstance<TModel>();
        }

        protected virtual void OnModelCreated(TModel model)
        {
        }

        /// <summary>
        /// Adds a new (or the given) model and its view model, and selects it.
        /// </summary>
        public virtual TViewModel AddNewItem(TModel model = default(TModel))
        {
            if (model == null)
            {
                model = CreateModel();
                OnModelCreated(model);
            }
            var vm = BuildViewModel(model);
            Add(vm);
            SelectedItem = vm;
            return vm;
        }

        /// <summary>
        /// Adds the given model's view model at the index (at the end for a negative one), and
        /// selects it.
        /// </summary>
        public TViewModel AddNewItem(int index, TModel model)
        {
            var vm = BuildViewModel(model);
            if (index < 0 || index > Count)
                Add(vm);
            else
                Insert(index, vm);
            SelectedItem = vm;
            return vm;
        }

        /// <summary>
        /// Adds a view model built by the caller (its model joins the models) and selects it.
        /// </summary>
        protected TViewModel AddNewViewModel(TViewModel vm)
        {
            Add(vm);
            SelectedItem = vm;
            return vm;
        }

        /// <summary>
        /// Adds a view model whose model is already among the models.
        /// </summary>
        public void AddViewModelOnly(TViewModel vm)
        {
            AddWithoutSync(vm);
        }

        protected virtual void CmdDeleteItemExecute(TViewModel vm)
        {
            if (vm == null)
                return;
            var deletable = vm.Model as IHasDeletedFlag;
            if (deletable != null)
            {
                deletable.IsDeleted = true;
                _synchronizing = true;
                try
                {
                    Remove(vm);
                }
                finally
                {
                    _synchronizing = false;
                }
            }
            else
            {
                Remove(vm);
            }
            if (Equals(SelectedItem, vm))
                SelectedItem = default(TViewModel);
        }

        /// <summary>
        /// Replaces the models and rebuilds the view models.
        /// </summary>
        protected void SetCollection(ICollection<TModel> models)
        {
            ManagedCollection = models ?? new List<TModel>();
            Rebuild();
        }

        protected void AddViewModelFromModelIfNeeded(TModel model)
        {
            if (this.Any(vm => Equals(vm.Model, model)))
                return;
            if (!ManagedCollection.Contains(model))
                ManagedCollection.Add(model);
            AddWithoutSync(BuildViewModel(model));
        }

        protected virtual bool IsVisible(TModel model)
        {
            return !(model is IHasDeletedFlag deleted && deleted.IsDeleted);
        }

        /// <summary>
        /// While the view models are rebuilt one by one the events are muted; one reset follows.
        /// </summary>
        protected void Rebuild()
        {
            _synchronizing = true;
            _rebuilding = true;
            try
            {
                SelectedItems.Clear();
                SelectedItem = default(TViewModel);
                ClearItems();
                foreach (var model in ManagedCollection.Where(IsVisible).ToList())
                    Add(BuildViewModel(model));
            }
            finally
            {
                _synchronizing = false;
                _rebuilding = false;
            }
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// True while the view models are being rebuilt from the models.
        /// </summary>
        protected bool AreEventsMuted => _rebuilding;

        private void AddWithoutSync(TViewModel vm)
        {
            _synchronizing = true;
            try
            {
                Add(vm);
            }
            finally
            {
                _synchronizing = false;
            }
        }

        /// <summary>
        /// Deletes the items matching the predicate (all without one), as CmdDeleteItem does.
        /// </summary>
        public void RemoveAll(Func<TViewModel, bool> predicate = null)
        {
            foreach (var vm in this.Where(predicate ?? (vm => true)).ToList())
                CmdDeleteItemExecute(vm);
        }

        public void Sort<TKey>(Func<TViewModel, TKey> keySelector)
        {
            var sorted = this.OrderBy(keySelector).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                var current = IndexOf(sorted[i]);
                if (current != i)
                    Move(current, i);
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_synchronizing)
            {
                if (e.OldItems != null)
                    foreach (TViewModel vm in e.OldItems)
                        ManagedCollection.Remove(vm.Model);
                if (e.NewItems != null)
                    foreach (TViewModel vm in e.NewItems)
                        if (!ManagedCollection.Contains(vm.Model))
                            ManagedCollection.Add(vm.Model);
            }
            base.OnCollectionChanged(e);
        }

        protected virtual void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        /// <summary>
        /// Localized text of the key, looked up for the assembly of the calling list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static string Loc(string key)
        {
            return SimpleLocalizer.SimpleLocalizer.Instance.GetLocalizedValue(key, Assembly.GetCallingAssembly());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static string LocFormat(string format, params object[] args)
        {
            return string.Format(SimpleLocalizer.SimpleLocalizer.Instance.GetLocalizedValue(format, Assembly.GetCallingAssembly()), args);
        }
    }
}
