// Stand-in for the Quirco MVVM framework: observable collection of view models built from a set
// of models, refreshed in place by SetItems.
using System;
using System.Collections.Generic;
using System.Linq;
using Quirco.Common.Mvvm.ViewModels;

namespace Quirco.Common.Mvvm.Collections
{
    public class ObservableCollectionEx<TViewModel, TModel> : ObservableCollectionEx<TViewModel>
        where TViewModel : ViewModel<TModel>
    {
        private readonly Func<TModel, TViewModel> _viewModelBuilder;

        public ObservableCollectionEx(Func<TModel, TViewModel> viewModelBuilder)
        {
            _viewModelBuilder = viewModelBuilder;
        }

        /// <summary>
        /// Full update replaces the items; a partial update refreshes view models whose model is
        /// equal to a new one and adds the rest.
        /// </summary>
        public virtual void SetItems(ICollection<TModel> newValues, bool partialUpdate = false)
        {
            if (!partialUpdate)
            {
                Clear();
                AddRange(newValues.Select(_viewModelBuilder));
                return;
            }
            foreach (var model in newValues)
            {
                var existing = this.FirstOrDefault(vm => Equals(vm.Model, model));
                if (existing != null)
                    existing.UpdateModel(model);
                else
                    Add(_viewModelBuilder(model));
            }
        }

        /// <summary>
        /// Refreshes or adds the given models (a partial update); with init the refreshed view
        /// models start again with no changes, as freshly loaded ones.
        /// </summary>
        public void SetItems(IEnumerable<TModel> newValues, bool init)
        {
            var models = newValues.ToList();
            SetItems(models, true);
            if (!init)
                return;
            foreach (var vm in this.Where(vm => models.Contains(vm.Model)))
                vm.HasChanges = false;
        }
    }
}
