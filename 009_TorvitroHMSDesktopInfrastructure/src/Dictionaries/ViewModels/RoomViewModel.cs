/*
 * Wraps a Room entity for editing. Each field is exposed as a property that raises change
 * notifications, and stored ids are resolved into view models through the Dictionaries lookups.
 * Child rooms are wrapped lazily in a nested collection over Model.ChildRooms. Changing the room
 * type rebuilds those children, and changing location or exposure copies the parent's values down
 * to them through SetChildRoomsParameters. Floor, Building, Status and RoomStateIcon are computed
 * on every read from the location tree, the hold flag and the busy components; the
 * OnPropertyChanged override fills an empty Name from Code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RoomViewModel : PropertySpecificDictionaryViewModel<Entities.Dictionaries.Room>, IHyperlinkUriAware
    {
        /// <summary>
        /// Stays null until ChildRooms is first read while Model.ChildRooms is non-null; after that
        /// the same wrapper is reused.
        /// </summary>
        protected NestedObservableCollection<Entities.Dictionaries.Room, RoomViewModel> _childRooms;
        private HyperlinkUri _hyperlinkUri;
        /// <summary>
        /// Caches the resolved parent; a null lookup result is not kept, so the lookup repeats on
        /// each read until it finds a room.
        /// </summary>
        private RoomViewModel _parentRoom;

        [ChildViewModel]
        public HyperlinkUri HyperlinkUri
        {
            get
            {
                // Built from Id on the first read and reused afterwards, so later reads keep the
                // link made from that first Id.
                if (_hyperlinkUri == null)
                    _hyperlinkUri = new HyperlinkUri(HyperlinkGenerator.OpenRoom(Id));
                return _hyperlinkUri;
            }
        }

        public long RoomTypeId
        {
            get
            {
                return Model.RoomTypeId;
            }
            set
            {
                if (Model.RoomTypeId == value)
                    return;
                Model.RoomTypeId = value;
                OnPropertyChanged("RoomTypeId");
                // RoomType is raised too because its getter resolves the same RoomTypeId.
                OnPropertyChanged("RoomType");
            }
        }

        public string ExtensionNumber
        {
            get
            {
                return Model.ExtensionNumber;
            }
            set
            {
                if (Model.ExtensionNumber == value)
                    return;
                Model.ExtensionNumber = value;
                OnPropertyChanged();
            }
        }

        public CleaningTypeViewModel CleaningType
        {
            get
            {
                return Dictionaries.CleaningType.Get(Model.CleaningTypeId);
            }
            set
            {
                // A value with the current id is ignored; a null value skips the guard and clears
                // CleaningTypeId to null.
                if (value != null && Model.CleaningTypeId == value.Id) return;
                Model.CleaningTypeId = value?.Model.Id;
                OnPropertyChanged("CleaningType");
            }
        }

        public RoomTypeViewModel RoomType
        {
            get { return Dictionaries.RoomType.Get(Model.RoomTypeId); }
            set
            {
                if (value != null && Model.RoomTypeId == value.Id) return;
                // RoomTypeId is not nullable, so clearing the type stores 0.
                Model.RoomTypeId = value?.Model.Id ?? 0;
                // Children are rebuilt before the notifications, so listeners reading ChildRooms,
                // StandardGuestCount or MaxGuestCount see the new type's values, since the two
                // counts fall back to the room type.
                RecreateDependentRooms();
                OnPropertyChanged();
                OnPropertyChanged("StandardGuestCount");
                OnPropertyChanged("MaxGuestCount");
                OnPropertyChanged("ChildRooms");
            }
        }

        public long? ExposureId
        {
            get { return Model.ExposureId; }
            set
            {
                if (Model.ExposureId == value) return;
                Model.ExposureId = value;
                OnPropertyChanged();
                OnPropertyChanged("Exposure");
            }
        }

        public ExposureViewModel Exposure
        {
            get { return Dictionaries.Exposure.Get(Model.ExposureId); }
            set
            {
                if (value != null && Model.ExposureId == value.Id) return;
                Model.ExposureId = value?.Model.Id;
                // Pushes the new ExposureId, together with location, cleaning dates and sort
                // order, down to every existing child room.
                SetChildRoomsParameters();

                OnPropertyChanged();
            }
        }

        public long LocationId
        {
            get { return Model.LocationId; }
            set
            {
                if (Model.LocationId == value)
                    return;

                Model.LocationId = value;
                // Each child's LocationId setter runs this same cascade, so the new location
                // reaches every level of nested rooms.
                if (ChildRooms != null && ChildRooms.Any())
                {
                    foreach (var childRoom in ChildRooms)
                    {
                        childRoom.LocationId = value;
                    }
                }

                OnPropertyChanged();
                OnPropertyChanged("Location");
                // Floor and Building are raised because both are derived from Location.
                OnPropertyChanged("Floor");
                OnPropertyChanged("Building");
            }
        }

        public LocationViewModel Location
        {
            get { return Dictionaries.Location.Get(Model.LocationId); }
            set
            {
                if (value != null && Model.LocationId == value.Id) return;
                // Clearing the location stores 0 because LocationId is not nullable.
                Model.LocationId = value?.Model.Id ?? 0;
                SetChildRoomsParameters();
                OnPropertyChanged();
            }
        }

        public string LockCode
        {
            get { return Model.LockCode; }
            set
            {
                if (Model.LockCode == value)
                    return;
                Model.LockCode = value;
                OnPropertyChanged();
            }
        }

        public long? SharedBookingId
        {
            get { return Model.SharedBookingId; }
        }

        public LocationViewModel Floor
        {
            get
            {
                // A location that has child locations counts as a building, so Floor is null; a
                // location without children is itself the floor.
                if (Location != null && Location.ChildLocations != null && Location.ChildLocations.Any())
                    return null;
                return Location;
            }
        }

        public LocationViewModel Building
        {
            get
            {
                // With a location that has floors below it, Building is that location; with a leaf
                // location it is the leaf's parent; with no location it is null.
                if (Location != null && Location.ChildLocations != null && Location.ChildLocations.Any())
                    return Location;
                if (Location != null)
                    return Location.ParentLocation;

                return null;
            }
        }


        public string Comment
        {
            get
            {
                return Model.Comment;
            }
            set
            {
                if (Model.Comment == value)
                    return;
                Model.Comment = value;
                OnPropertyChanged();
            }
        }

        public int? StandardGuestCount
        {
            // An explicit value on the room wins; when it is null the room type's default is used,
            // for example null with a type default of 2 gives 2.
            get { return Model.StandardGuestCount ?? RoomType?.StandardGuestCount; }
            set
            {
                if (Model.StandardGuestCount == value) return;
                Model.StandardGuestCount = value;
                OnPropertyChanged();
            }
        }

        public long? ParentRoomId
        {
            get { return Model.ParentRoomId; }
        }
        public RoomViewModel ParentRoom
        {
            get { return _parentRoom ?? (_parentRoom = Dictionaries.Room.Get(Model.ParentRoomId)); }
        }

        [ChildViewModel]
        public NestedObservableCollection<Entities.Dictionaries.Room, RoomViewModel> ChildRooms
        {
            get
            {
                // When Model.ChildRooms is null this returns null, and later reads try again.
                if (_childRooms == null && Model.ChildRooms != null)
                {
                    _childRooms = new NestedObservableCollection<Entities.Dictionaries.Room, RoomViewModel>(
                        Model.ChildRooms,
                        l => new RoomViewModel(l, Context),
                        () => new Entities.Dictionaries.Room
                        {
                            ChildRooms = new List<Entities.Dictionaries.Room>(),
                            ParentRoomId = Id,
                            PropertyId = PropertyId
                        });
                }
                return _childRooms;
            }
        }

        public int? MaxGuestCount
        {
            // Same fallback as StandardGuestCount: the room's own value, otherwise the room
            // type's.
            get { return Model.MaxGuestCount ?? RoomType?.MaxGuestCount; }
            set
            {
                if (Model.MaxGuestCount == value) return;
                Model.MaxGuestCount = value;
                OnPropertyChanged();
            }
        }

        public decimal? Area
        {
            // Falls back to the room type's BaseArea when the room has no area of its own.
            get { return Model.Area ?? RoomType?.BaseArea; }
            set
            {
                if (Model.Area == value) return;
                Model.Area = value;
                OnPropertyChanged();
            }
        }

        public int TimesUsed
        {
            get { return Model.TimesUsed; }
            set
            {
                if (Model.TimesUsed == value) return;
                Model.TimesUsed = value;
                OnPropertyChanged();
            }
        }

        public DateTime? DryCleanDate
        {
            get { return Model.DryCleanDate; }
            set
            {
                if (Model.DryCleanDate == value) return;
                Model.DryCleanDate = value;
                OnPropertyChanged();
            }
        }

        public DateTime? SpringCleanDate
        {
            get { return Model.SpringCleanDate; }
            set
            {
                if (Model.SpringCleanDate == value) return;
                Model.SpringCleanDate = value;
                OnPropertyChanged();
            }
        }

        public bool? IsVisuallyOccupied
        {
            get { return Model.IsVisuallyOccupied; }
            set
            {
                if (Model.IsVisuallyOccupied == value) return;
                Model.IsVisuallyOccupied = value;
                OnPropertyChanged();
            }
        }

        public CleaningStatus CleaningStatus
        {
            get { return EntityEnum<CleaningStatus>.Parse(Model.CleaningStatus); }
            set
            {
                if (Model.CleaningStatus == value) return;
                Model.CleaningStatus = value;
                OnPropertyChanged();
            }
        }

        public CleaningStatus CleaningStatusEnum
        {
            get { return EntityEnum<CleaningStatus>.Parse(Model.CleaningStatus); }
        }

        public string Status
        {
            get
            {
                // Precedence is hold first, then busy, then the cleaning status name, with the
                // first two returned as localized text.
                if (IsHolded)
                    return "IsHolded".Loc();
                if (IsBusy)
                    return "Busy".Loc();
                return CleaningStatus?.Name;
            }
        }

        public bool IsHolded
        {
            get { return Model.IsHolded; }
            set
            {
                if (Model.IsHolded == value) return;
                Model.IsHolded = value;
                OnPropertyChanged();
            }
        }

        public bool IsBusy
        {
            // The room counts as busy when GetBusyComponents(true) yields any element; the reason
            // text comes from the entity.
            get { return Model.GetBusyComponents(true).Any(); }
        }

        public string BusyReason
        {
            get { return Model.GetBusyReason(); }
        }

        public DateTime? CurrentHoldStatusCreatedDate
        {
            get { return Model.CurrentHoldStatus?.CreatedDate; }
        }

        public string CurrentHoldStatusCreatedUserLastNameWithInitials
        {
            // The user dictionary is consulted only when the current hold status has a
            // CreatedUserId; otherwise the result is null.
            get { return Model.CurrentHoldStatus?.CreatedUserId.HasValue == true ? Dictionaries.User.Get(Model.CurrentHoldStatus?.CreatedUserId).LastNameWithInitials : null; }
        }

        public string CurrentHoldStatusComment
        {
            get { return Model.CurrentHoldStatus?.Comment; }
        }

        public string RoomStateIcon
        {
            get
            {
                // The occupied glyph takes priority over the hold glyph when both apply; null
                // means neither applies.
                if (SharedBookingId.HasValue || IsVisuallyOccupied == true)
                    return "\xF084";
                if (IsHolded)
                    return "\xF05E";

                return null;
            }
        }

        private void RecreateDependentRooms()
        {
            // Nothing is cleared when there is no room type or no child collection. Otherwise
            // every child is removed, and new children are added only for an Inclusive structure.
            if (RoomType == null) return;

            int roomCount = 0;
            if (ChildRooms == null) return;
            ChildRooms.RemoveAll();
            if (RoomType.Structure == RoomTypeStructure.Inclusive)
            {
                foreach (RoomTypeViewModel child in RoomType.ChildRoomTypes)
                {
                    for (int i = 0; i < child.ThisComponentCount; i++)
                    {
                        RoomViewModel newRoom = ChildRooms.AddNewItem();
                        newRoom.RoomTypeId = child.Id;
                        // Numbering runs across all child types. With Code "101" and child types
                        // counting 2 and 1, the children are "101.1", "101.2" and "101.3".
                        roomCount += 1;
                        newRoom.Code = Code + "." + roomCount;
                        newRoom.Name = Code + "." + roomCount;

                    }
                    // Runs after each child type's batch, so the rooms just added receive the
                    // parent's location, exposure, cleaning dates and sort order.
                    SetChildRoomsParameters();

                }
            }
        }

        private void SetChildRoomsParameters()
        {
            if (ChildRooms == null) return;
            for (int i = 0; i < ChildRooms.Count; i++)
            {
                RoomViewModel room = ChildRooms[i];
                room.LocationId = LocationId;
                room.ExposureId = ExposureId;
                room.DryCleanDate = DryCleanDate;
                room.SpringCleanDate = SpringCleanDate;
                // Children sort right after the parent: with a parent SortOrder of 10, they get
                // 11, 12, 13.
                room.SortOrder = SortOrder + (i + 1);
            }
        }

        public override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // After any Code change, an empty Name takes the code. For example, Code "101" with an
            // empty Name gives Name "101".
            if (propertyName == "Code" && String.IsNullOrEmpty(Name))
                Name = Code;
        }

        public RoomViewModel(Entities.Dictionaries.Room model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
