/*
 * Wraps one cleaning assignment record for display and editing. Most properties read straight
 * through to Model. Ids are resolved through the shared Dictionaries lookups: cleaning type, user,
 * room and room type. Derived values combine Model with other sources: the stay day uses the
 * client context's current property date, and the points come from the room type's available
 * cleanings. Only AssignedUserId and InspectionRequired are writable. Both write into Model and
 * raise change notifications.
 */
using System;
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Cleaning;
using Torvitro.HMS.Desktop.Common;
using Torvitro.HMS.Desktop.Common.Booking.Shared.ViewModelWrappers;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Events;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Helpers;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.Cleaning
{
    public sealed class CleaningAssignmentViewModel : DictionariesAwareViewModel<CleaningAssignmentDto>
    {
        /// <summary>
        /// Used for the current property date in GuestStayDay and handed to every tags view model.
        /// </summary>
        private readonly IClientContext _clientContext;
        /// <summary>
        /// Each tags view model is built on first read of its property and kept in these fields.
        /// </summary>
        private TagsViewModel               _guestTags;
        private TagsViewModel               _reservationTags;
        private TagsViewModel               _roomTags;

        public long? CleaningTypeId
        {
            get { return Model.CleaningTypeId; }
        }

        public CleaningTypeViewModel CleaningType
        {
            get { return Dictionaries.CleaningType.Get(CleaningTypeId); }
        }

        public CleaningStatus Status
        {
            // Parsed from Model.CleaningStatus on every read, so it always reflects the current
            // model value.
            get { return EntityEnum<CleaningStatus>.Parse(Model.CleaningStatus); }
        }

        public UserViewModel AssignedUser
        {
            get { return Dictionaries.User.Get(Model.AssignedUserId); }
        }

        public long? AssignedUserId
        {
            get { return Model.AssignedUserId; }
            // Notifications are raised even when the value is unchanged. AssignedUser is notified
            // as well because it is looked up from this id.
            set
            {
                Model.AssignedUserId = value;

                OnPropertyChanged("AssignedUserId");
                OnPropertyChanged("AssignedUser");
            }
        }

        public string GuestNameWithInitials
        {
            get { return NamesFormatter.GetLastNameAndInitials(Model.GuestLastName, Model.GuestFirstName, Model.GuestMiddleName); }
        }

        public string GuestFullName
        {
            get { return NamesFormatter.GetFullName(Model.GuestLastName, Model.GuestFirstName, Model.GuestMiddleName); }
        }

        public DateTime? GuestArrivalDate
        {
            get { return Model.GuestArrivalDate; }
        }

        public DateTime? GuestDepartureDate
        {
            get { return Model.GuestDepartureDate; }
        }

        public string Layout
        {
            get
            {
                // A missing guest layout yields null. Otherwise the layout is formatted against
                // the model list of every guest class in the dictionary.
                if (Model.GuestLayout == null)
                    return null;

                return Model.GuestLayout.GetStringRepresentation(true, Dictionaries.GuestClass.Select(g => g.Model).ToList());
            }
        }

        public int? GuestStayDay
        {
            get
            {
                // The check compares the full current date and time with the arrival value. It
                // returns null before arrival or when there is no arrival date.
                if (GuestArrivalDate.HasValue && _clientContext.CurrentProperty.CurrentDate >= GuestArrivalDate.Value)
                {
                    // After the departure day is reached, the count stops at the departure date.
                    // With arrival on the 10th, departure on the 14th and a current date of the
                    // 20th, it uses the 14th and gives 5.
                    var currentDate = GuestDepartureDate.HasValue && _clientContext.CurrentProperty.CurrentDate.Date >= GuestDepartureDate.Value
                                          ? GuestDepartureDate.Value
                                          : _clientContext.CurrentProperty.CurrentDate;

                    // The arrival is truncated to midnight, so partial days fall away in Days. An
                    // arrival on the 10th with a current time of 14:00 on the 12th gives 2 days
                    // plus hours, which becomes 3.
                    return currentDate.Subtract(GuestArrivalDate.Value.Date).Days + 1;
                }

                return null;
            }
        }

        public string RoomStatus
        {
            get { return Model.RoomState.GetEnumFieldDescription(); }
        }

        public string RoomCleaningStatus
        {
            get
            {
                // This is three-state: null gives "Unknown", true gives the occupied localization
                // key, and false gives "Vacant".
                var status = Room.IsVisuallyOccupied;

                if (status == null)
                    return "Unknown".Loc();

                return status.GetValueOrDefault() ?
                    "CleaningAssignmentViewModel_RoomStatus_Занята".Loc() :
                    "Vacant".Loc();
            }
        }

        public long RoomId
        {
            get { return Model.RoomId; }
        }

        public RoomViewModel Room
        {
            get { return Dictionaries.Room.Get(RoomId); }
        }

        /// <summary>
        /// Requires Room to resolve, because its RoomTypeId is read without a null check.
        /// </summary>
        public RoomTypeViewModel RoomType
        {
            get { return Dictionaries.RoomType.Get(Room.RoomTypeId); }
        }

        public TagsViewModel GuestTags
        {
            get
            {
                // The wrapper is built over the model's current GuestTags. The type argument ties
                // the tags to guest profiles.
                return _guestTags  ?? (_guestTags = new TagsViewModel(Dictionaries, new TagsWrapper(Model.GuestTags), _clientContext,
                                                                      typeof (GuestProfile)));
            }
        }

        public TagsViewModel ReservationTags
        {
            get { return _reservationTags ?? (_reservationTags = new TagsViewModel(Dictionaries, new TagsWrapper(Model.ReservationTags), _clientContext, typeof (BookingModel))); }
        }

        public TagsViewModel RoomTags
        {
            get { return _roomTags ?? (_roomTags = new TagsViewModel(Dictionaries, new TagsWrapper(Model.RoomTags), _clientContext, typeof (Torvitro.HMS.Entities.Dictionaries.Room))); }
        }

        public decimal? CleaningPoints
        {
            get
            {
                // SingleOrDefault throws if the room type lists more than one cleaning with this
                // type id.
                var cleaning = RoomType.AvailableCleanings.SingleOrDefault(a => a.CleaningTypeId == CleaningTypeId);
                
                // When the room type has no matching cleaning, the result is 0, not null.
                return cleaning != null ? cleaning.Points : default(decimal);
            }
        }

        public bool InspectionRequired
        {
            // A null model value reads as false.
            get { return Model.InspectionRequired == true; }
            set
            {
                // If the model holds null, the comparison with false is unequal, so false is
                // stored and a notification is still raised.
                if (Model.InspectionRequired == value)
                    return;
                
                Model.InspectionRequired = value;
                OnPropertyChanged("InspectionRequired");
            }
        }

        [AffectedByProperties("Status", "StartedDate")]
        public bool InProgress
        {
            // An assignment counts as in progress while it is still Dirty but already has a start
            // date. The attribute lists the properties this value depends on.
            get { return Status == CleaningStatus.Dirty && Model.StartedDate.HasValue; }
        }

        public DateTime? StartedDate
        {
            get { return Model.StartedDate; }
        }

        public DateTime? CompleteDate
        {
            get { return Model.CompleteDate; }
        }

        public DateTime CreatedDate
        {
            get { return Model.CreatedDate; }
        }

        public int? CleaningScore
        {
            get { return Model.CleaningScore; }
        }

        public string CleaningNotes
        {
            get { return Model.CleaningNotes; }
        }

        public string Comment
        {
            get { return Model.Comment; }
        }

        public CleaningAssignmentViewModel(IClientContext clientContext, DictionaryRegistry dictionaryRegistry, CleaningAssignmentDto model) : base(dictionaryRegistry)
        {
            _clientContext = clientContext;
            // The client context is stored before the model is applied, so it is already available
            // to any property read that follows.
            UpdateModel(model);
        }
    }
}
