// Stand-in for the Quirco MVVM framework: nested collection built from view model and model
// builder delegates.
using System;
using System.Collections.Generic;
using Quirco.Common.Mvvm.ViewModels;

namespace Quirco.Common.Mvvm.Collections
{
    public class NestedObservableCollection<TModel, TViewModel> : NestedObservableCollectionEx<TModel, TViewModel>
        where TViewModel : IHasModel<TModel>
    {
        private readonly Func<TModel, TViewModel> _viewModelBuilder;
        private readonly Func<TModel> _modelBuilder;
        private readonly Func<TModel, bool> _filter;

        public NestedObservableCollection(ICollection<TModel> models, Func<TModel, TViewModel> viewModelBuilder, Func<TModel> modelBuilder = null)
            : this(models, viewModelBuilder, modelBuilder, null)
        {
        }

        /// <summary>
        /// Only models passing the filter get a view model; the others stay in the models.
        /// </summary>
        protected NestedObservableCollection(ICollection<TModel> models, Func<TModel, TViewModel> viewModelBuilder, Func<TModel> modelBuilder, Func<TModel, bool> filter)
            : base(models, true)
        {
            _viewModelBuilder = viewModelBuilder;
            _modelBuilder = modelBuilder;
            _filter = filter;
            Rebuild();
        }

        protected override bool IsVisible(TModel model)
        {
            return base.IsVisible(model) && (_filter == null || _filter(model));
        }

        protected override TViewModel BuildViewModel(TModel model)
        {
            return _viewModelBuilder(model);
        }

        protected override TModel CreateModel()
        {
            return _modelBuilder != null ? _modelBuilder() : base.CreateModel();
        }
    }
}
