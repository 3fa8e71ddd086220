/*
 * Wraps a ConsumableMaterial store entry as a view model with no members of its own; the
 * constructor hands the entity to the base class and then to UpdateModel.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Store;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class ConsumableMaterialViewModel : PropertySpecificDictionaryViewModel<ConsumableMaterial>
    {
        public ConsumableMaterialViewModel(ConsumableMaterial model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
