/*
 * Exposes an AllocationRoomFilter model as bindable properties for the room-allocation filter.
 * Setters write straight into the model and raise change notifications, so the model always holds
 * the current filter state. Selected locations are mirrored into Model.LocationIds through add,
 * remove and reset callbacks, and the tag filter pushes its ids into Model.TagIds through a
 * callback. The typed room-number names live only in this view model; Validate checks that each
 * non-empty name resolved to a room and records failures in a separate ViewModelErrorContainer,
 * which is also registered with the change tracker and listed among the error containers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Prism.Commands;
using Quirco.Common.Entities.Security;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using System;
using Quirco.SimpleLocalizer;
using Quirco.Common.Infrastructure.Operations;
using Torvitro.HMS.BL.Contracts.Async;
using Quirco.Common.Infrastructure.Formatting;
using Torvitro.HMS.Entities.Security;
using System.ComponentModel;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.Common.Booking.Booking.Allocation
{
    public sealed class AllocateRoomsFilterViewModel : ContextAwareViewModel<AllocationRoomFilter>
    {
        private TagsFilterViewModel _tags;
        private ObservableCollectionEx<LocationViewModel> _selectedLocations;
        private string _endRoomNumberName;
        private string _startRoomNumberName;

        private ViewModelErrorContainer _filterValidationErrors;

        public AllocateRoomsFilterViewModel(
            ViewModelContext context,
            AllocationRoomFilter model) :
            base(context)
        {
            UpdateModel(model);
            // Reading FilterValidationErrors here creates the container, and
            // ChangesAndErrorsTracker receives it. Validate later fills this same instance.
            ChangesAndErrorsTracker.AddObjects(FilterValidationErrors);
        }

        /// <summary>
        /// The tag filter is created on first access. Its callback replaces Model.TagIds with
        /// whatever collection the tag filter reports, so tags need no separate sync step.
        /// </summary>
        public TagsFilterViewModel Tags =>
            _tags ?? (_tags = new TagsFilterViewModel(
                          Context,
                          t => { Model.TagIds = t; },
                          typeof(Room)));

        public ObservableCollectionEx<LocationViewModel> SelectedLocations
        {
            get
            {
                if (_selectedLocations == null)
                {
                    // Each of the three callbacks edits Model.LocationIds, so the model's id list
                    // follows this collection without a separate copy step.
                    _selectedLocations = new ObservableCollectionEx<LocationViewModel>(
                        LocationAddAction,
                        LocationRemoveAction,
                        LocationResetAction);
                    _selectedLocations.FinishInitialization();
                }
                return _selectedLocations;
            }
        }

        /// <summary>
        /// Reset callback: it empties the id list in one step instead of removing ids one at a
        /// time.
        /// </summary>
        private void LocationResetAction()
        {
            Model.LocationIds.Clear();
        }

        /// <summary>
        /// A removal whose Id is not in the list is a no-op.
        /// </summary>
        private void LocationRemoveAction(LocationViewModel obj)
        {
            if (Model.LocationIds.Contains(obj.Id))
            {
                Model.LocationIds.Remove(obj.Id);
            }
        }

        /// <summary>
        /// The Contains check keeps ids unique. Adding a location with Id 5 twice leaves a single 5
        /// in Model.LocationIds.
        /// </summary>
        private void LocationAddAction(LocationViewModel obj)
        {
            if (!Model.LocationIds.Contains(obj.Id))
            {
                Model.LocationIds.Add(obj.Id);
            }
        }

        /// <summary>
        /// The getter resolves the dictionary entry from Model.ExposureId on every read. The setter
        /// returns early only for a non-null value with the same id. Setting null always writes
        /// null and raises the notification, even when the id was already null.
        /// </summary>
        public ExposureViewModel Exposure
        {
            get
            {
                return Dictionaries.Exposure.Get(Model.ExposureId);
            }
            set
            {
                if (value != null && value.Id == Model.ExposureId)
                {
                    return;
                }
                Model.ExposureId = value?.Model.Id;
                OnPropertyChanged(nameof(Exposure));
            }
        }

        /// <summary>
        /// This property and StartRoomNumberId share Model.StartRoomNumberId. Each setter raises
        /// PropertyChanged only for its own name.
        /// </summary>
        public RoomViewModel StartRoomNumber
        {
            get
            {
                return Dictionaries.Room.Get(Model.StartRoomNumberId);
            }
            set
            {
                if (value != null && value.Id == Model.StartRoomNumberId)
                {
                    return;
                }
                Model.StartRoomNumberId = value?.Model.Id;
                OnPropertyChanged(nameof(StartRoomNumber));
            }
        }

        /// <summary>
        /// The typed end-room text is kept only here, not in the model. Validate compares it
        /// against EndRoomNumber.
        /// </summary>
        public string EndRoomNumberName
        {
            get
            {
                return _endRoomNumberName;
            }
            set
            {
                if (_endRoomNumberName == value)
                {
                    return;
                }
                _endRoomNumberName = value;
                OnPropertyChanged(nameof(EndRoomNumberName));
            }
        }

        public string StartRoomNumberName
        {
            get
            {
                return _startRoomNumberName;
            }
            set
            {
                if (_startRoomNumberName == value)
                {
                    return;
                }
                _startRoomNumberName = value;
                OnPropertyChanged(nameof(StartRoomNumberName));
            }
        }

        public RoomViewModel EndRoomNumber
        {
            get
            {
                return Dictionaries.Room.Get(Model.EndRoomNumberId);
            }
            set
            {
                if (value != null && value.Id == Model.EndRoomNumberId)
                {
                    return;
                }
                Model.EndRoomNumberId = value?.Model.Id;
                OnPropertyChanged(nameof(EndRoomNumber));
            }
        }

        /// <summary>
        /// This reads and writes the raw id behind StartRoomNumber, without a dictionary lookup.
        /// </summary>
        public long? StartRoomNumberId
        {
            get { return Model.StartRoomNumberId; }
            set
            {
                if (Model.StartRoomNumberId == value)
                {
                    return;
                }

                Model.StartRoomNumberId = value;
                OnPropertyChanged(nameof(StartRoomNumberId));
            }
        }

        public long? EndRoomNumberId
        {
            get { return Model.EndRoomNumberId; }
            set
            {
                if (Model.EndRoomNumberId == value)
                {
                    return;
                }

                Model.EndRoomNumberId = value;
                OnPropertyChanged(nameof(EndRoomNumberId));
            }
        }

        /// <summary>
        /// OnlyClean and OnlyFree pass straight through to the model. ResetFilter leaves both
        /// unchanged.
        /// </summary>
        public bool OnlyClean
        {
            get { return Model.OnlyClean; }
            set
            {
                if (value != Model.OnlyClean)
                {
                    Model.OnlyClean = value;
                    OnPropertyChanged(nameof(OnlyClean));
                }
            }
        }

        public bool OnlyFree
        {
            get { return Model.OnlyFree; }
            set
            {
                if (value == Model.OnlyFree)
                {
                    return;
                }

                Model.OnlyFree = value;
                OnPropertyChanged(nameof(OnlyFree));
            }
        }

        protected override void OnModelUpdated()
        {
            var m = Model;
            // LocationIds must be non-null before the location callbacks call Contains, Add or
            // Remove on it.
            if (m.LocationIds == null)
            {
                m.LocationIds = new List<long>();
            }

            base.OnModelUpdated();
        }

        /// <summary>
        /// ResetFilter clears locations, exposure, both rooms, both typed names and tags. Names
        /// become empty strings, which Validate treats the same as null because it uses
        /// IsNullOrEmpty.
        /// </summary>
        public void ResetFilter()
        {
            SelectedLocations.Clear();
            Exposure = null;
            StartRoomNumber = null;
            StartRoomNumberName = string.Empty;
            EndRoomNumberName = string.Empty;
            EndRoomNumber = null;
            Tags.ResetFilter();
        }

        protected override IEnumerable<INotifyDataErrorInfo> GetErrorContainers()
        {
            // Union adds the filter container to the base containers. Because Union removes
            // duplicates, the container appears only once even if the base list already has it.
            return base.GetErrorContainers().Union(new[] { FilterValidationErrors });
        }

        public ViewModelErrorContainer FilterValidationErrors
        {
            get
            {
                if (_filterValidationErrors == null)
                {
                    _filterValidationErrors = new ViewModelErrorContainer();
                }
                return _filterValidationErrors;
            }
        }

        /// <summary>
        /// Validates model restrictions, tunes FilterValidationErrors according to them
        /// </summary>
        public bool Validate()
        {
            // Errors from a previous run are cleared first so they do not linger. For example,
            // StartRoomNumberName "101" with StartRoomNumber null records an error under
            // StartRoomNumberName and returns false. An empty name skips its check whatever room
            // is selected.
            FilterValidationErrors.Clear();
            if (!string.IsNullOrEmpty(StartRoomNumberName)
                && (StartRoomNumber == null))
            {
                FilterValidationErrors.AddError(nameof(StartRoomNumberName), "The room should exist".Loc());
            }
            if (!string.IsNullOrEmpty(EndRoomNumberName)
                && (EndRoomNumber == null))
            {
                FilterValidationErrors.AddError(nameof(EndRoomNumberName), "The room should exist".Loc());
            }
            // ErrorsChanged is raised on this view model for both names, even when no error was
            // added. Bindings on these properties then re-query their errors and drop any that
            // were cleared.
            OnErrorsChanged(this, new DataErrorsChangedEventArgs(nameof(StartRoomNumberName)));
            OnErrorsChanged(this, new DataErrorsChangedEventArgs(nameof(EndRoomNumberName)));
            return !FilterValidationErrors.HasErrors;
        }
    }

    /// <summary>
    /// Stores error messages per property name for INotifyDataErrorInfo. The dictionary is created
    /// on first use.
    /// </summary>
    public class ViewModelErrorContainer : INotifyDataErrorInfo
    {
        private Dictionary<string, List<string>> _errors;

        private Dictionary<string, List<string>> Errors
        {
            get
            {
                if (_errors == null)
                {
                    _errors = new Dictionary<string, List<string>>();
                }

                return _errors;
            }
        }

        /// <summary>
        /// The message is appended to that property's list, so the same text added twice is stored
        /// twice. ErrorsChanged is raised once per call.
        /// </summary>
        public void AddError(string propertyName, string errorText)
        {
            List<string> errors = null;
            if (!Errors.TryGetValue(propertyName, out errors))
            {
                errors = new List<string>();
                Errors.Add(propertyName, errors);
            }

            errors.Add(errorText);
            RaiseErrorsChanged(propertyName);
        }

        public void Clear()
        {
            Errors.Clear();
            // A null property name in DataErrorsChangedEventArgs means all properties are
            // affected, under the INotifyDataErrorInfo convention.
            RaiseErrorsChanged(null);
        }

        /// <summary>
        /// This is true only when at least one property has a non-empty message list.
        /// </summary>
        public bool HasErrors => Errors.Any(c => (c.Value != null) && (c.Value.Count > 0));

        IEnumerable INotifyDataErrorInfo.GetErrors(string propertyName)
        {
            // A null or empty name returns every list, as an enumerable of lists rather than flat
            // strings. An unknown name leaves errorList null, so null is returned.
            if (string.IsNullOrEmpty(propertyName))
            {
                return Errors.Values;
            }
            List<string> errorList;
            Errors.TryGetValue(propertyName, out errorList);
            return errorList;
        }

        private void RaiseErrorsChanged(string propertyName)
        {
            var handler = ErrorsChanged;
            if (handler != null)
            {
                handler(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
    }
}
