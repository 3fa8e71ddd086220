/*
 * Binds a manual rate change reason dictionary entry and adds no members beyond the
 * property-specific dictionary base. The constructor passes the entity and context up and calls
 * UpdateModel.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class ManualRateChangeReasonViewModel : PropertySpecificDictionaryViewModel<ManualRateChangeReason>
    {
        public ManualRateChangeReasonViewModel(ManualRateChangeReason model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
