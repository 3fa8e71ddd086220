/*
 * View model for reference entries that belong to one property. It adds the property id and the
 * matching property view model.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Base;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base
{
    public class PropertySpecificDictionaryViewModel <TModel> : DictionaryEntityViewModel<TModel>, IPropertySpecificDictionaryViewModel, IDictionaryViewModel
        where TModel : PropertySpecificDictionary  
    {
        private PropertyViewModel _property;

        public PropertySpecificDictionaryViewModel(TModel model, ViewModelContext context) : base(model, context)
        {            
        }

        public long PropertyId
        {
            get { return Model.PropertyId; }
            set
            {
                Model.PropertyId = value;
                OnPropertyChanged(nameof(PropertyId));
            }
        }

        /// <summary>
        /// Looked up in the property dictionary on first read and cached; changing PropertyId later
        /// does not refresh it.
        /// </summary>
        public PropertyViewModel Property => _property ?? (_property = Context.Dictionaries.Property.Get(Model.PropertyId));
    }
}
