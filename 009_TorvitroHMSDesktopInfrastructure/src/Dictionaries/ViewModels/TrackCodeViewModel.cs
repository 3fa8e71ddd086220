/*
 * Wraps a track code entity in the property-specific dictionary view model and loads it at
 * construction, adding no members of its own.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class TrackCodeViewModel : PropertySpecificDictionaryViewModel<TrackCode>
    {
        public TrackCodeViewModel(TrackCode model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
