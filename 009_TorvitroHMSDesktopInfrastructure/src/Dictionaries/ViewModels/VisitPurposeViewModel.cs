/*
 * Dictionary view model for a VisitPurpose with no members of its own; the constructor passes the
 * model up, then calls UpdateModel.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class VisitPurposeViewModel : PropertySpecificDictionaryViewModel<VisitPurpose>
    {
        public VisitPurposeViewModel(VisitPurpose model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
