/*
 * Binds a RevenueType dictionary entry to the property-specific dictionary view model with no
 * extra members. The constructor hands model and context to the base, then loads the model.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RevenueTypeViewModel : PropertySpecificDictionaryViewModel<RevenueType>
    {
        public RevenueTypeViewModel(RevenueType model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
