/*
 * Wraps a RoomViewModel as a room grid item and combines the room's own data with an optional
 * RoomInfo. From them it derives the room state, the cleaning type name and the cleaning status
 * name. A property change of any kind on the room re-raises RoomState and RoomStateString.
 * Assigning Info raises Info, which the AffectedByProperties attributes link to the derived
 * strings. Equality and the hash code depend only on the room id, so two items wrapping the same
 * room compare equal.
 */
using System.ComponentModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Rooms;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Helpers;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.PropertyModule.RoomGrid
{
    public class RoomListItem : ViewModel
    {
        public RoomViewModel Room { get; }
        private RoomInfo _info;

        public RoomListItem(RoomViewModel room)
        {
            Room = room;
            // Every room change, whatever the property, re-notifies both state properties.
            Room.PropertyChanged += RoomPropertyChanged;
        }

        private void RoomPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("RoomState");
            OnPropertyChanged("RoomStateString");
        }

        /// <summary>
        /// Checks run in order, so Occupied outranks Dirty, and Dirty outranks both vacant states.
        /// If GetBusyComponents() finds nothing, Info isn't Dirty, and GetBusyComponents(true)
        /// finds something, the result is VacantOrDiscrepant.
        /// </summary>
        public RoomState RoomState
        {
            get
            {
                if (Room.Model.GetBusyComponents().Any())
                    return RoomState.Occupied;

                // With no Info set, this test is false and the room can't be Dirty.
                if (_info?.RoomState == RoomState.Dirty)
                    return RoomState.Dirty;

                if (!Room.Model.GetBusyComponents(true).Any())
                    return RoomState.Vacant;
                else
                    return RoomState.VacantOrDiscrepant;
            }
        }
        [AffectedByProperties("Info")]
        public string RoomStateString => RoomState.GetEnumFieldDescription();

        [AffectedByProperties("Info")]
        public string CleaningTypeString
        {
            get
            {
                // When Info carries a cleaning type id that the dictionary can't resolve, the
                // result is null, with no fallback to the room's own type.
                if (Info?.CleaningTypeId != null)
                    return Room.Context.Dictionaries.CleaningType.Get(Info.CleaningTypeId)?.Name;
                return Room.CleaningType?.Name;
            }
        }
        [AffectedByProperties("Info")]
        public string CleaningStatusString
        {
            get
            {
                // Without Info, the room's own status is used; otherwise Info's status text is
                // parsed into the enum wrapper.
                if (Info == null)
                    return Room.CleaningStatusEnum.Name;
                return EntityEnum<CleaningStatus>.Parse(Info.CleaningStatus).Name;
            }
        }
        public RoomInfo Info
        {
            get { return _info; }
            set
            {
                _info = value;
                OnPropertyChanged("Info");
            }
        }

        #region Overrides of ViewModel

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check keeps an item from comparing equal to an instance of a derived
            // type.
            if (obj.GetType() != GetType()) return false;
            return Room.Id == ((RoomListItem)obj).Room.Id;
        }

        public override int GetHashCode()
        {
            return Room.Id.GetHashCode();
        }
        #endregion
    }
}
