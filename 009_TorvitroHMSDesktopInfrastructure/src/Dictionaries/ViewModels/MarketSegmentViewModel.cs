/*
 * Binds a market segment dictionary entry with no members beyond the property-specific dictionary
 * base. The constructor passes the entity and context up and calls UpdateModel.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class MarketSegmentViewModel : PropertySpecificDictionaryViewModel<MarketSegment>
    {
        public MarketSegmentViewModel(MarketSegment model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
