/*
 * Presents a group-booking lodging reservation on the timeline: its start and end, time-of-day
 * strings, guest count, notes, and the group booking's number and status. The display name comes
 * from the event type dictionary. Two hyperlinks open the owning group booking at its events
 * anchor, one labelled with that name and one with the booking number. The name and both links are
 * built on first read and cached.
 */
using System;
using System.Runtime.CompilerServices;
using Torvitro.HMS.BL.Contracts.Booking.Groups;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine
{
    public class LodgingReservationInfoViewModel
        : ContextAwareViewModel<LodgingReservation>
    {
        private string _displayName;
        private HyperlinkElement _hyperlink;
        private HyperlinkElement _shortHyperlink;

        public DateTime StartDate { get { return Model.StartDate; } }
        public DateTime EndDate { get { return Model.EndDate; } }
        /// <summary>
        /// Zero-padded hours and minutes of the start, e.g. 9:05 gives "09:05"; the date part is
        /// dropped.
        /// </summary>
        public string StartTimeString { get { return $"{Model.StartDate.TimeOfDay.Hours:00}:{Model.StartDate.TimeOfDay.Minutes:00}"; } }
        public string EndTimeString { get { return $"{Model.EndDate.TimeOfDay.Hours:00}:{Model.EndDate.TimeOfDay.Minutes:00}"; } }
        public string GenericNo { get { return Model.GroupBooking.GenericNo; } }
        public string DisplayName
        {
            get
            {
                if (_displayName != null) return _displayName;

                EventTypeViewModel eventType = Context.Dictionaries.EventType.Get(Model.EventTypeId);
                // Cached once computed. Get must find the event type, because its Name is read
                // directly.
                return _displayName = eventType.Name;
            }
        }
        public string GuestCountString
        {
            get
            {
                return "Guests: {0}".LocFormat(Model.GuestsCount);
            }
        }
        public string DatesInfoString { get { return string.Format("{0:dd.MM.yyyy HH:mm} - {1:dd.MM.yyyy HH:mm}", Model.StartDate, Model.EndDate); } }

        public HyperlinkElement Hyperlink
        {
            // The label is the DisplayName at first read; later reads reuse the same link.
            get { return _hyperlink ??
                    (_hyperlink = new HyperlinkElement(new HyperlinkUri(HyperlinkGenerator.OpenGroupBooking(Model.GroupBookingId, GroupBookingLink.AnchorEvents)),
                        DisplayName)); }
        }

        public HyperlinkElement ShortHyperlink
        {
            // The label is the № sign followed by the group booking's GenericNo.
            get { return _shortHyperlink ??
                    (_shortHyperlink = new HyperlinkElement(new HyperlinkUri(HyperlinkGenerator.OpenGroupBooking(Model.GroupBookingId, GroupBookingLink.AnchorEvents)),
                        '№' + Model.GroupBooking.GenericNo)); }
        }

        /// <summary>
        /// The group booking's stored status is parsed into GroupBookingStatus on every read.
        /// </summary>
        public GroupBookingStatus Status { get { return EntityEnum<GroupBookingStatus>.Parse(Model.GroupBooking.Status); } }

        public string Notes { get { return Model.Notes; } }

        public LodgingReservationInfoViewModel(LodgingReservation model, ViewModelContext context)
            : base(context)
        {
            UpdateModel(model);
        }
    }
}
