// Stand-in for the Quirco MVVM framework: a selection of view models kept in step with a list of
// their ids in the model (for example the ids of a filter).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Quirco.Common.Mvvm.Collections
{
    public class IdCollection<TId, TViewModel>
    {
        private readonly IList<TId> _ids;
        private readonly Func<TViewModel, TId> _idSelector;

        public IdCollection(IEnumerable<TViewModel> items, IList<TId> ids, Func<TViewModel, TId> idSelector, Func<TId, TViewModel> viewModelSelector)
        {
            Items = items;
            _ids = ids;
            _idSelector = idSelector;
            SelectedViewModels = new ObservableCollection<TViewModel>(ids.Select(viewModelSelector).Where(vm => vm != null));
            SelectedViewModels.CollectionChanged += OnSelectedViewModelsChanged;
        }

        /// <summary>
        /// The view models that can be selected.
        /// </summary>
        public IEnumerable<TViewModel> Items { get; }

        public ObservableCollection<TViewModel> SelectedViewModels { get; }

        /// <summary>
        /// The ids of the selected view models, as kept in the model.
        /// </summary>
        public IEnumerable<TId> SelectedIds => _ids;

        public bool HasAnySelected => SelectedViewModels.Count > 0;

        public event EventHandler SelectionChanged;

        private void OnSelectedViewModelsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _ids.Clear();
            foreach (var viewModel in SelectedViewModels)
                _ids.Add(_idSelector(viewModel));
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
