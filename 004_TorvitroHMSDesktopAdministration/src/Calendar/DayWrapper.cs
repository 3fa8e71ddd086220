/*
 * Represents one calendar day as a bindable view model holding its date, whether it belongs to the
 * month being shown, its selection state, and an optional season code and day type. The season
 * code and day type are stored only as ids. Their objects are looked up on each read in the
 * dictionary registry passed to the base class, and setting either object writes only its id.
 * Every setter returns early when the value is unchanged, so assigning the same value again raises
 * no notification.
 */
using System;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.Calendar
{
    public class DayWrapper : DictionariesAwareViewModel
    {
        private bool _isTargetMonth;
        private DateTime _date;
        private bool _isSelected;
        private long? _seasonCodeId;
        private long? _dayTypeId;

        public DayWrapper(DictionaryRegistry registry)
            : base(registry)
        {
        }

        public bool IsTargetMonth
        {
            get => _isTargetMonth;
            set
            {
                if (_isTargetMonth == value) return;
                _isTargetMonth = value;
                OnPropertyChanged(nameof(IsTargetMonth));
            }
        }

        public DateTime Date
        {
            get => _date;
            set
            {
                if (_date == value) return;
                _date = value;
                OnPropertyChanged(nameof(Date));
            }
        }

        /// <summary>
        /// Raises IsSelectedChangedEvent before PropertyChanged, and handlers already read the new
        /// value through this property.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value) return;
                _isSelected = value;
                OnIsSelectedChangedEvent();
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public event EventHandler IsSelectedChangedEvent;

        protected virtual void OnIsSelectedChangedEvent()
        {
            IsSelectedChangedEvent?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// Each read looks the current SeasonCodeId up in the registry's season code dictionary, so
        /// the object always follows the stored id.
        /// </summary>
        public SeasonCodeViewModel SeasonCode
        {
            get { return Dictionaries.SeasonCode.Get(SeasonCodeId); }
            set
            {
                // A null value is never skipped, and assigning it clears SeasonCodeId. A non-null
                // value whose Id equals the stored id returns without any change.
                if (value != null && SeasonCodeId == value.Id)
                    return;

                SeasonCodeId = value?.Model.Id;
                OnPropertyChanged();
            }
        }

        public DayTypeViewModel DayType
        {
            get { return Dictionaries.DayType.Get(DayTypeId); }
            set
            {
                if (value != null && DayTypeId == value.Id)
                    return;

                DayTypeId = value?.Model.Id;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Changing the id also raises the SeasonCode notification, so bindings to the looked-up
        /// object refresh even when only the id is assigned.
        /// </summary>
        public long? SeasonCodeId
        {
            get => _seasonCodeId;
            set
            {
                if (_seasonCodeId == value)
                    return;

                _seasonCodeId = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(SeasonCode));
            }
        }

        public long? DayTypeId
        {
            get => _dayTypeId;
            set
            {
                if (_dayTypeId == value)
                    return;

                _dayTypeId = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(DayType));
            }
        }
    }
}
