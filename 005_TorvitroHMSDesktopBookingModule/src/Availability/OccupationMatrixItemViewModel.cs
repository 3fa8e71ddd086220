/*
 * Wraps one occupation DTO for display in an occupation matrix. It resolves room, room type and
 * modifying user through the dictionary registry. Both date ranges are exposed as
 * DateRangeViewModel wrappers that are built on first access and then cached. The user lookup is
 * cached the same way. Count raises change notification when edited, and KindDescription maps the
 * kind code to a short label.
 */
using System;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Availability;
using Torvitro.HMS.Entities.Shared;
using Quirco.SimpleLocalizer;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.BookingModule.Availability
{
    public class OccupationMatrixItemViewModel : DictionariesAwareViewModel<OccupationItemDto>
    {
        /// <summary>
        /// This availability range comes from the caller and is kept apart from the model's own
        /// DateRange; both are exposed as separate wrappers.
        /// </summary>
        private readonly DateRange _availabilityRange;

        private DateRangeViewModel _dateRange;
        private DateRangeViewModel _availRange;
        private UserViewModel _modifiedUser;

        public OccupationMatrixItemViewModel(DateRange availabilityRange, OccupationItemDto model, DictionaryRegistry dictionaryRegistry) : base(dictionaryRegistry)
        {
            _availabilityRange = availabilityRange;
            // The model is set through the base class's UpdateModel, so the properties below read
            // from it.
            UpdateModel(model);
        }

        /// <summary>
        /// Built on first access and reused afterwards.
        /// </summary>
        public DateRangeViewModel AvailabilityRange => _availRange ?? (_availRange = new DateRangeViewModel(_availabilityRange));

        public DateRangeViewModel DateRange => _dateRange ?? (_dateRange = new DateRangeViewModel(Model.DateRange));

        /// <summary>
        /// Room and RoomType are looked up in the dictionaries on every access, unlike
        /// ModifiedUser, which is cached.
        /// </summary>
        public RoomViewModel Room => Dictionaries.Room.Get(Model.RoomId);

        public RoomTypeViewModel RoomType => Dictionaries.RoomType.Get(Model.RoomTypeId);

        public string Kind => Model.Kind;

        public long? QuotaId => Model.QuotaId;

        public long? SharedBookingId => Model.SharedBookingId;

        public long? WaitListId => Model.WaitListId;

        public bool? Guaranteed => Model.Guaranteed;

        public int Count
        {
            get { return Model.Count; }
            set
            {
                // Returning early on an equal value avoids a redundant property-changed
                // notification.
                if (Model.Count == value)
                    return;

                Model.Count = value;
                OnPropertyChanged(nameof(Count));
            }
        }

        public string KindDescription
        {
            get
            {
                // The out-of-order and out-of-inventory labels are fixed literals and are not
                // localized. The overbooking and total labels are localized.
                if (Model.Kind == OccupationMatrixKind.OutOfOrder)
                    return "OOO";

                if (Model.Kind == OccupationMatrixKind.OutOfInventory)
                    return "OOI";

                if (Model.Kind == OccupationMatrixKind.Overbooking)
                    return Loc("Overbooking");

                // Reservation and any kind not matched above fall through to the same localized
                // text.
                if (Model.Kind == OccupationMatrixKind.Reservation)
                    return Loc(" : ");

                if (Model.Kind == OccupationMatrixKind.TotalAvailable)
                    return Loc("TotalRooms");

                return Loc(" : ");
            }
        }

        public DateTime ModifiedDate => Model.ModifiedDate;

        /// <summary>
        /// The user is looked up once on first access and then reused.
        /// </summary>
        public UserViewModel ModifiedUser => _modifiedUser ?? (_modifiedUser = Dictionaries.User.Get(Model.ModifiedUserId));
    }
}
