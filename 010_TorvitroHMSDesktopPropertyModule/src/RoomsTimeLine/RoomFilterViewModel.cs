/*
 * Holds the RoomFilter model that the room timeline and the room grid search with. Each
 * IdCollection is handed a dictionary together with one of the model's own id lists. Tags reach
 * the model's TagIds through the tags filter's callback. Picks, tags and the room state raise
 * FilterChanged. Date changes and IsRequiredRoomOccupancy only update the model and raise no
 * FilterChanged.
 */
using System;
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Rooms;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.Collections;

namespace Torvitro.HMS.Desktop.PropertyModule.RoomsTimeLine
{
    /// <summary>
    /// Room search criteria of the timeline and the room grid. The picked room types, locations,
    /// cleaning types and cleaning statuses write their ids into the RoomFilter model; every change
    /// of a picked value, of the tags or of the room state raises FilterChanged.
    /// </summary>
    public class RoomFilterViewModel : SearchFilterViewModelBase<RoomFilter>
    {
        private TagsFilterViewModel _tags;

        public RoomFilterViewModel(ViewModelContext context)
            : base(context)
        {
            // The lists must exist before the IdCollections are built below, because each
            // collection is given the model's own list instance.
            Model.RoomTypeIds = new List<long>();
            Model.LocationIds = new List<long>();
            Model.CleaningTypeIds = new List<long>();
            Model.CleaningStatuses = new List<CleaningStatus>();

            RoomTypes = new IdCollection<long, RoomTypeViewModel>(Dictionaries.RoomType, Model.RoomTypeIds, a => a.Id, id => Dictionaries.RoomType.Get(id));
            Locations = new IdCollection<long, LocationViewModel>(Dictionaries.Location, Model.LocationIds, a => a.Id, id => Dictionaries.Location.Get(id));
            CleaningTypes = new IdCollection<long, CleaningTypeViewModel>(Dictionaries.CleaningType, Model.CleaningTypeIds, a => a.Id, id => Dictionaries.CleaningType.Get(id));
            // Cleaning statuses are enum values, so the id and the item are the same value and
            // both selectors return it unchanged.
            CleaningStatuses = new IdCollection<CleaningStatus, CleaningStatus>(Dictionaries.CleaningStatus, Model.CleaningStatuses, a => a, status => status);

            // Any selection change in any of the four collections raises FilterChanged.
            RoomTypes.SelectionChanged += (s, e) => OnFilterChanged();
            Locations.SelectionChanged += (s, e) => OnFilterChanged();
            CleaningTypes.SelectionChanged += (s, e) => OnFilterChanged();
            CleaningStatuses.SelectionChanged += (s, e) => OnFilterChanged();
        }

        public event EventHandler FilterChanged;

        public IdCollection<long, RoomTypeViewModel> RoomTypes { get; }

        public IdCollection<long, LocationViewModel> Locations { get; }

        public IdCollection<long, CleaningTypeViewModel> CleaningTypes { get; }

        public IdCollection<CleaningStatus, CleaningStatus> CleaningStatuses { get; }

        public TagsFilterViewModel Tags
        {
            get
            {
                // Built on first read. Its callback stores the tag ids in the model before raising
                // FilterChanged, so listeners already see the new tags.
                return _tags ?? (_tags = new TagsFilterViewModel(Context, t =>
                {
                    Model.TagIds = t;
                    OnFilterChanged();
                }, typeof(Room)));
            }
        }

        public RoomState? RoomState
        {
            get { return Model.RoomState; }
            set
            {
                // Setting the same state again returns early, with no notification and no
                // FilterChanged.
                if (Model.RoomState == value)
                    return;
                Model.RoomState = value;
                OnPropertyChanged(nameof(RoomState));
                OnFilterChanged();
            }
        }

        public DateTime DateFrom
        {
            get { return Model.DateFrom; }
            // Writes the model even when the value is unchanged, and raises only PropertyChanged,
            // not FilterChanged.
            set
            {
                Model.DateFrom = value;
                OnPropertyChanged(nameof(DateFrom));
            }
        }

        public DateTime DateTo
        {
            get { return Model.DateTo; }
            set
            {
                Model.DateTo = value;
                OnPropertyChanged(nameof(DateTo));
            }
        }

        /// <summary>
        /// Asks the server for the reservation details of the rooms (who occupies them), which a
        /// plain room search leaves out.
        /// </summary>
        public bool IsRequiredRoomOccupancy
        {
            get { return Model.LoadReservationDetails; }
            set { Model.LoadReservationDetails = value; }
        }

        /// <summary>
        /// Back to the current property with nothing picked.
        /// </summary>
        protected override void DoResetFilter()
        {
            // The property id is written straight to the model and raises nothing.
            Model.PropertyId = CurrentProperty.Id;
            RoomTypes.SelectedViewModels.Clear();
            Locations.SelectedViewModels.Clear();
            CleaningTypes.SelectedViewModels.Clear();
            CleaningStatuses.SelectedViewModels.Clear();
            Tags.ResetFilter();
            // Goes through the setter, so FilterChanged is raised only if a state had been set.
            RoomState = null;
        }

        /// <summary>
        /// Protected, so derived filters can raise FilterChanged as well.
        /// </summary>
        protected void OnFilterChanged()
        {
            FilterChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
