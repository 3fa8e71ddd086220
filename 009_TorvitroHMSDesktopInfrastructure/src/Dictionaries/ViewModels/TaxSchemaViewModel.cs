/*
 * Wraps a tax schema entity in the property-specific dictionary view model and loads it at
 * construction, adding no members of its own.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class TaxSchemaViewModel : PropertySpecificDictionaryViewModel<TaxSchema>
    {
        public TaxSchemaViewModel(TaxSchema model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
