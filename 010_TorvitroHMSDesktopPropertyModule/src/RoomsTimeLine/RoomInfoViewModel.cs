/*
 * Wraps a RoomInfo record as a timeline resource and exposes its code, state, cleaning and room
 * type details by looking up ids in the shared dictionary registry. Most values are read through
 * Model on each access. The room, property, tags and hold-user name are looked up once and cached
 * in fields. When selection changes through IsSelected, it is announced both as a property change
 * and as a TimelineRoomSelectionChanged event on the aggregator; SetSelected can skip both. The
 * selection start and end helpers use the owning property's check-in and check-out times to snap
 * day-based selections.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Torvitro.HMS.BL.Contracts.Rooms;
using Torvitro.HMS.Desktop.BookingScheduler;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.PropertyModule.TimeLine;
using Torvitro.HMS.Desktop.PropertyModule.TimeLine.Events;
using Torvitro.HMS.Entities.Dictionaries;
using Prism.Events;
using Quirco.Common.Events;
using Quirco.Common.Mvvm.ViewModels;

using System;
using System.Runtime.CompilerServices;
namespace Torvitro.HMS.Desktop.PropertyModule.RoomsTimeLine
{
    public class RoomInfoViewModel :
        DictionariesAwareViewModel<RoomInfo>, IResource
    {
        #region Fields

        /// <summary>
        /// Used only by the IsSelected setter, to publish selection changes.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        private bool _isSelected;
        private TagsViewModel _tags;
        /// <summary>
        /// Supplies the security context that is handed to TagsViewModel.
        /// </summary>
        private readonly ViewModelContext _context;

        private PropertyViewModel _property;
        private RoomViewModel _room;
        private string _currentHoldStatusCreatedUserName;

        #endregion

        #region Ctor

        public RoomInfoViewModel(RoomInfo model, DictionaryRegistry dictionaries, 
                                IEventAggregator eventAggregator, ViewModelContext context,
                                TimeLineListViewModel timeLineListViewModel)
            : base(dictionaries)
        {
            _eventAggregator = eventAggregator;
            _context = context;
            LineListViewModel = timeLineListViewModel;

            UpdateModel(model);
        }

        #endregion

        #region Properties

        public TimeLineListViewModel LineListViewModel { get; private set; }

        public ObservableCollection<IAppointment> Appointments { get; } = new ObservableCollection<IAppointment>();

        public long RoomId { get { return Model.RoomId; } }

        public string Name { get { return Model.Name; } }

        public string Code { get { return Model.Code; } }

        public RoomState RoomState { get { return Model.RoomState; } }
        /// <summary>
        /// Single throws if the RoomState dictionary has no entry, or more than one entry, for the
        /// current state.
        /// </summary>
        public string RoomStateString { get { return Dictionaries.RoomState.Single(a => a.Key == RoomState).Value; } }

        public string RoomStateIcon
        {
            get
            {
                // Each of the three handled states maps to an icon-font glyph string; any other
                // state yields null.
                switch (RoomState)
                {
                    case RoomState.ReadyToSell:
                        return "\xf084";
                    case RoomState.BlockedForSale:
                        return "\xf05e";
                    case RoomState.Repair:
                        return "\xf0ad";
                    default:
                        return null;
                }
            }
        }

        public string CleaningStatus { get { return Model.CleaningStatus; } }

        public LocationViewModel Location { get { return Dictionaries.Location.Get(Model.LocationId); } }

        /// <summary>
        /// True only when the raw cleaning status equals Dirty.
        /// </summary>
        public bool CleaningStatusBadgeVisible { get { return Model.CleaningStatus == Torvitro.HMS.Entities.CleaningStatus.Dirty; } }
        public string CleaningStatusString
        {
            get
            {
                var cleaningStatuses = Dictionaries.CleaningStatus;
                // FirstOrDefault lets an unknown status code fall back to an empty string instead
                // of throwing.
                var result = cleaningStatuses.FirstOrDefault(a => a.Code == CleaningStatus);
                return result?.Name ?? string.Empty;
            }
        }
        public CleaningTypeViewModel CleaningType
        {
            get
            {
                // A room without a cleaning type id gets null; otherwise Single requires exactly
                // one matching dictionary entry.
                return Model.CleaningTypeId != null ?
                    Dictionaries.CleaningType.Single(a => a.Id == Model.CleaningTypeId) : null;
            }
        }

        public RoomTypeViewModel RoomType
        {
            get
            {
                return Dictionaries.RoomType.Single(a => a.Id == Model.RoomTypeId);
            }
        }
        /// <summary>
        /// A room counts as a component when its room type has the Child structure.
        /// </summary>
        public bool IsComponent { get { return RoomType.Structure == RoomTypeStructure.Child; } }
        public int RoomTypeColor
        {
            get
            {
                var color = RoomType.Color;
                // Each channel is cut to 5 bits (0..31) and raised by 224, so it lands in 224..255
                // and gives a light tint of the type colour. For example, R 200 gives 200>>3 = 25,
                // then 249. On a little-endian machine the bytes pack with R in the low byte and
                // alpha 255 in the high byte, i.e. 0xFFBBGGRR.
                return BitConverter.ToInt32(
                            new[]
                                                    {
                                                        (byte) ((color.R >> 3) + (255 - 31)),
                                                        (byte) ((color.G >> 3) + (255 - 31)),
                                                        (byte) ((color.B >> 3) + (255 - 31)),
                                                        (byte) 255
                                                    }, 0);
            }
        }


        public RoomInfoViewModel Self { get { return this; } }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Returning early on an unchanged value keeps the event from being published again
                // for the same selection.
                if (_isSelected == value) return;
                _isSelected = value;

                OnPropertyChanged("IsSelected");
                // Published after the field and the property change, so subscribers see the new
                // IsSelected value.
                _eventAggregator.GetEvent<TimelineRoomSelectionChanged>().Publish(this);
            }
        }

        public void SetSelected(bool selected, bool silently)
        {
            // Silent mode writes the field directly and skips both the PropertyChanged
            // notification and the selection event.
            if (silently)
            {
                _isSelected = selected;
            }
            else
                IsSelected = selected;
        }

        public int TimesUsed { get { return Model.TimesUsed; } }

        public TagsViewModel Tags
        {
            get
            {
                // Created on first access and reused afterwards; the tags are scoped to the Room
                // entity type.
                return _tags ?? (_tags = new TagsViewModel(Dictionaries, Model, _context.SecurityContext, typeof(Torvitro.HMS.Entities.Dictionaries.Room)));
            }
        }

        public float SortOrder { get { return Model.SortOrder; } }

        public bool Matches(string text)
        {
            // Case-insensitive prefix match on Code. A null Code gives false, and a null text
            // makes StartsWith throw.
            return Code?.StartsWith(text, StringComparison.InvariantCultureIgnoreCase) ?? false;
        }

        /// <summary>
        /// Fetched once and cached; Property below depends on this room's PropertyId.
        /// </summary>
        public RoomViewModel Room { get { return _room ?? (_room = Dictionaries.Room.Get(RoomId)); } }
        public PropertyViewModel Property { get { return _property ?? (_property = Dictionaries.Property.Get(Room.PropertyId)); } }
        public DateTime GetSelectionStart(DateTime start, Timescale timescale)
        {
            // Hourly views keep the exact time. Day views snap to the property's night check-in
            // time on the same date, e.g. a start at 00:00 with check-in 14:00 becomes 14:00 that
            // day. Without a configured check-in time, start is returned unchanged.
            if (timescale == Timescale.Hours) return start;
            var startTimeSpan = Property.Model.GetCheckinTime(StayChargeUnit.Night);
            return startTimeSpan != null ? (start.Date + startTimeSpan.Value) : start;
        }

        public DateTime GetSelectionEnd(DateTime end, Timescale timescale)
        {
            // Mirrors GetSelectionStart using the night check-out time, e.g. an end at 00:00 with
            // check-out 12:00 becomes 12:00 on that date.
            if (timescale == Timescale.Hours) return end;
            var endTimespan =
                Property.Model.GetCheckoutTime(StayChargeUnit.Night);
            return endTimespan != null ? (end.Date + endTimespan.Value) : end;
        }

        #endregion 
        #region Methods

        public override string ToString()
        {
            return string.Empty;
        }

        public string CurrentHoldStatusCreatedUserName
        {
            get
            {
                // The display name is cached once found. A missing user or a null name is not
                // cached, so the lookup runs again on the next read.
                return _currentHoldStatusCreatedUserName ?? (_currentHoldStatusCreatedUserName =
                       Dictionaries.User.Get(Model.CurrentHoldStatusCreatedUserId)?.DisplayName);
            }
        }

        public DateTime? CurrentHoldStatusCreatedDateTime => Model.CurrentHoldStatusCreatedDate;

        public string CurrentHoldStatusComment => Model.CurrentHoldStatusComment;

        #endregion
    }
}
