/*
 * A view model for a store entity in the property-specific dictionaries, which only loads its
 * model.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Store;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class StoreViewModel : PropertySpecificDictionaryViewModel<Store>
    {
        public StoreViewModel(Store model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
