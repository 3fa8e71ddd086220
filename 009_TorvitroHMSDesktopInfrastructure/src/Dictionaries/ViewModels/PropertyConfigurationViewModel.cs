/*
 * Read-only wrapper over a property's configuration entity that exposes its shared booking,
 * booking and folio settings objects directly. None of these properties raise change
 * notifications, and no dictionary context is taken.
 */
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public sealed class PropertyConfigurationViewModel : ViewModel<PropertyConfiguration>
    {
        public SharedBookingSettings SharedBookingSettings => Model.SharedBookingSettings;

        public BookingSettings BookingSettings => Model.BookingSettings;

        public FolioSettings FolioSettings => Model.FolioSettings;

        public PropertyConfigurationViewModel(PropertyConfiguration model)
        {
            UpdateModel(model);
        }
    }
}
