/*
 * Presents one room occupation record within one date bucket for the diagnostics list. It resolves
 * the room and the room type through the dictionaries and builds HTML links for the quota and the
 * reservation.
 */
using Torvitro.HMS.BL.Contracts.Booking.Availability.Details;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Formatting;
using System;
using System.Linq;

namespace Torvitro.HMS.Desktop.BookingModule.Availability.Diagnostics
{
    public sealed class OccupiedRoomViewModel : ContextAwareViewModel<RoomOccupationDetailedRecord>
    {
        private readonly DateRange _range;

        public OccupiedRoomViewModel(DateRange range, RoomOccupationDetailedRecord model, ViewModelContext context):base(context)
        {
            // A null record is rejected; rooms without occupation are given an empty record
            // instead.
            if (model == null) throw new ArgumentNullException("model");
            _range = range;
            UpdateModel(model);
        }

        public string DateSpan
        {
            get
            {
                return DateTimeFormatter.GetDateTimeSpan(_range.DateTimeFrom, _range.DateTimeTo);
            }
        }

        public RoomTypeViewModel RoomType
        {
            get { return Dictionaries.RoomType.Get(Model?.RoomTypeId ?? 0); }
        }

        public RoomViewModel Room
        {
            // Falls back to id 0 without a model; records not tied to a room also carry RoomId 0.
            get { return Dictionaries.Room.Get(Model?.RoomId ?? 0); }
        }

        public bool RoomDeleted
        {
            // False when the room is not found; otherwise true if the room is inactive or has a
            // deleted date.
            get { return Room != null && (!Room.IsActive || Room.DeletedDate.HasValue); }
        }

        public bool Direct
        {
            get { return Model.IsDirectReservation; }
        }

        public string QuotaName
        {
            get { return Model.Quota?.Name; }
        }

        public string QuotaUrl
        {
            get
            {
                if (Model.Quota == null)
                    return null;

                // Links to the group booking when the quota has one, otherwise to the company
                // profile. The quota name is HTML-encoded for the link text.
                var url = Model.Quota?.GroupBookingId == null
                    ? HyperlinkGenerator.OpenCompanyProfile(Model.Quota.CompanyProfileId.Value)
                    : HyperlinkGenerator.OpenGroupBooking(Model.Quota.GroupBookingId.Value);
                // An empty generated URL yields no link.
                return !String.IsNullOrEmpty(url) ? "<a href='" + url + "'>" + System.Net.WebUtility.HtmlEncode(QuotaName) + "</a>" : null;
            }
        }

        public string ReservationUrl
        {
            get
            {
                // Only records with a shared booking get a link. It points at the first
                // reservation's number and is labelled with that number and the main guest's last
                // name.
                if (Model.SharedBookingId == null)
                    return null;

                var url = HyperlinkGenerator.OpenBooking(Model.Reservations.First().GenericNo);
                return "<a href='" + url + "'>" + System.Net.WebUtility.HtmlEncode(ReservationNo + " " + Model.Reservations.First().MainGuestLastName) + "</a>";
            }
        }

        public string Gender
        {
            get { return Model.Gender; }
        }

        public bool Busy
        {
            get { return Model.Busy; }
        }

        public long? RepairRequestId
        {
            get { return Model.RepairRequestId; }
        }

        public long? SharedBookingId
        {
            get { return Model.SharedBookingId; }
        }

        public string ReservationNo
        {
            get { return Model.Reservations?.FirstOrDefault()?.GenericNo; }
        }
    }
}
