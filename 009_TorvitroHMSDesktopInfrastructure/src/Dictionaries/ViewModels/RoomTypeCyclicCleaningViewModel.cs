/*
 * Edits one entry in a room type's cyclic cleaning schedule: which cleaning type runs and on which
 * day. Changing the cleaning raises a property change and also publishes
 * RoomTypeCyclicCleaningChanged, carrying this view model, through the aggregator given to the
 * constructor. Changing the day raises only a property change, with no event.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Commands;
using Prism.Commands;
using Prism.Events;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RoomTypeCyclicCleaningViewModel : DictionariesAwareViewModel<RoomTypeCyclicCleaning>
    {
        private readonly EventAggregator _eventAggregator;

        public RoomTypeCyclicCleaningViewModel(RoomTypeCyclicCleaning roomTypeCyclicCleaning, DictionaryRegistry dictionaryRegistry, EventAggregator eventAggregator) : base(dictionaryRegistry)
        {
            // The aggregator is stored before the model is loaded, because the Cleaning setter
            // publishes through it.
            _eventAggregator = eventAggregator;
            UpdateModel(roomTypeCyclicCleaning);
        }

        public CleaningTypeViewModel Cleaning
        {
            get => Dictionaries.CleaningType.Get(Model.CleaningId);
            set
            {
                if (value != null && Model.CleaningId == value.Id)
                    return;

                // Here clearing stores null, not 0. A null value bypasses the guard, so it always
                // notifies and publishes, and it publishes only after the binding notification.
                Model.CleaningId = value?.Model.Id;
                OnPropertyChanged(nameof(Cleaning));
                _eventAggregator.GetEvent<RoomTypeCyclicCleaningChanged>().Publish(this);
            }
        }

        public int Day
        {
            get => Model.Day;
            set
            {
                if (Model.Day == value)
                    return;

                Model.Day = value;
                OnPropertyChanged(nameof(Day));
            }
        }
    }
}
