/*
 * Wraps a rate variant's day-type link for editing. It resolves the day type from the shared
 * dictionaries on first read, caches it, and keeps the cache and the model id in step when
 * assigned.
 */
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RateVariantDayTypeViewModel : DictionariesAwareViewModel<RateVariantDayType>
    {
        private DayTypeViewModel _dayType;

        public DayTypeViewModel DayType
        {
            get
            { 
                // A DayTypeId of 0 or less is treated as unset and is not looked up.
                if (_dayType == null && Model.DayTypeId > 0)
                    _dayType = Dictionaries.DayType.Get(Model.DayTypeId);
                return _dayType;
            }
            set
            {
                // Compares ids; null always passes, clears the cache and stores 0.
                if (value == null || Model.DayTypeId != value.Model.Id)
                {
                    _dayType = value;
                    Model.DayTypeId = value == null ? 0 : value.Model.Id;
                    OnPropertyChanged(()=>DayType);
                }
            }
        }

        public RateVariantDayTypeViewModel(RateVariantDayType model, DictionaryRegistry dictionaryRegistry) : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }
    }
}
