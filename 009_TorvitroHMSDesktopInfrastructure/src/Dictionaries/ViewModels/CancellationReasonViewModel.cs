/*
 * Wraps a CancellationReason dictionary entry as a view model with no members of its own; the
 * constructor hands the entity to the base class and then to UpdateModel.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class CancellationReasonViewModel : PropertySpecificDictionaryViewModel<CancellationReason>
    {
        public CancellationReasonViewModel(CancellationReason model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
