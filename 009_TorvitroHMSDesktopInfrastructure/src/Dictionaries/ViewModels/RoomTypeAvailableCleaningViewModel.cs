/*
 * Edits one cleaning type's settings within a room type: availability, whether inspection is
 * required, points and cleaning time. Setters write straight into the model and notify only on a
 * real change. IsAvailableEditable combines the cleaning's code with IsSelectedInPredefined, a
 * flag held only in this view model. For that reason the Cleaning setter and the flag's setter
 * both re-raise it.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RoomTypeAvailableCleaningViewModel : DictionariesAwareViewModel<RoomTypeAvailableCleaning>
    {
        /// <summary>
        /// Not part of the model, so this flag is never persisted with the entity and lives only as
        /// long as this view model.
        /// </summary>
        private bool _isSelectedInPredefined;

        public RoomTypeAvailableCleaningViewModel(RoomTypeAvailableCleaning model, DictionaryRegistry dictionaryRegistry) : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }

        public long CleaningTypeId => Model.CleaningTypeId;
        public CleaningTypeViewModel Cleaning
        {
            get => Dictionaries.CleaningType.Get(Model.CleaningTypeId);
            set
            {
                // A null value skips the guard; clearing then stores id 0, which the getter
                // resolves through the dictionary.
                if (value != null && Model.CleaningTypeId == value.Id)
                    return;

                Model.CleaningTypeId = value?.Id ?? 0;
                OnPropertyChanged(nameof(Cleaning));
                // CleaningTypeId and IsAvailableEditable are both derived from the cleaning id, so
                // bindings to them are refreshed together.
                OnPropertyChanged(nameof(CleaningTypeId));
                OnPropertyChanged(nameof(IsAvailableEditable));
            }
        }

        [UiAspect]
        public bool IsAvailable
        {
            get => Model.IsAvailable;
            set
            {
                if (Model.IsAvailable == value)
                    return;

                Model.IsAvailable = value;
                OnPropertyChanged(nameof(IsAvailable));
            }
        }

        public bool RequiresInspection
        {
            get => Model.RequiresInspection;
            set
            {
                if (Model.RequiresInspection == value)
                    return;

                Model.RequiresInspection = value;
                OnPropertyChanged(nameof(RequiresInspection));
            }
        }

        /// <summary>
        /// Availability can be edited only when the entry is not selected in a predefined set and
        /// its cleaning has neither system code. For example, a cleaning coded SysSpringClean gives
        /// false even when the flag is false.
        /// </summary>
        [UiAspect]
        public bool IsAvailableEditable => !IsSelectedInPredefined &&
                                           Cleaning.Code != CleaningType.SysDryClean &&
                                           Cleaning.Code != CleaningType.SysSpringClean;

        public decimal? Points
        {
            get => Model.Points;
            set
            {
                if (Model.Points == value)
                    return;

                Model.Points = value;
                OnPropertyChanged(nameof(Points));
            }
        }

        public int? CleaningTimeMinutes
        {
            get => Model.CleaningTimeMinutes;
            set
            {
                if (Model.CleaningTimeMinutes == value)
                    return;

                Model.CleaningTimeMinutes = value;
                OnPropertyChanged(nameof(CleaningTimeMinutes));
            }
        }

        [UiAspect]
        public bool IsSelectedInPredefined
        {
            get => _isSelectedInPredefined;
            set
            {
                if (_isSelectedInPredefined == value)
                    return;

                _isSelectedInPredefined = value;
                OnPropertyChanged(nameof(IsSelectedInPredefined));
                // IsAvailableEditable depends on this flag, so it is re-notified here. Changing
                // Cleaning re-notifies it as well.
                OnPropertyChanged(nameof(IsAvailableEditable));
            }
        }
    }
}
