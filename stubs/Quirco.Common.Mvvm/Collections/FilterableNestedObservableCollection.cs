// Stand-in for the Quirco MVVM framework: nested collection that shows only the models passing a
// filter; the others stay in the model collection.
using System;
using System.Collections.Generic;
using Quirco.Common.Mvvm.ViewModels;

namespace Quirco.Common.Mvvm.Collections
{
    public class FilterableNestedObservableCollection<TModel, TViewModel> : NestedObservableCollection<TModel, TViewModel>
        where TViewModel : IHasModel<TModel>
    {
        public FilterableNestedObservableCollection(ICollection<TModel> models, Func<TModel, TViewModel> viewModelBuilder, Func<TModel> modelBuilder, Func<TModel, bool> filter)
            : base(models, viewModelBuilder, modelBuilder, filter)
        {
        }

        public FilterableNestedObservableCollection(ICollection<TModel> models, Func<TModel, TViewModel> viewModelBuilder, Func<TModel, bool> filter)
            : base(models, viewModelBuilder, null, filter)
        {
        }
    }
}
