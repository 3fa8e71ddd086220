/*
 * Binds an open code dictionary entry with nothing beyond the property-specific dictionary base.
 * The constructor forwards the entity and context and calls UpdateModel.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class OpenCodeViewModel : PropertySpecificDictionaryViewModel<OpenCode>
    {
        public OpenCodeViewModel(OpenCode model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
