/*
 * Wraps a SeasonCode entity as a property-specific dictionary view model; the only member it adds
 * is a constructor that passes the entity to UpdateModel.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class SeasonCodeViewModel : PropertySpecificDictionaryViewModel<Entities.Dictionaries.SeasonCode>
    {
        public SeasonCodeViewModel(Entities.Dictionaries.SeasonCode model, ViewModelContext context) : base(model,
            context)
        {
            UpdateModel(model);
        }
    }
}
