/*
 * Presents one night-audit journal entry, resolving its room, reservation or group link and its
 * status text through the shared dictionaries, and exposes its log items as a lazily built,
 * date-sorted nested collection. HasDetails depends on that collection, and OnModelUpdated drops
 * the cached collection so the next read rebuilds it from the new model.
 */
using System;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities.Helpers;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.NightAudit
{
    public class PropertyAuditContentViewModel : DictionariesAwareViewModel<PropertyAuditContent>
    {
        public RoomViewModel Room
        {
            // Looks up the room in the room dictionary only when the entry carries a room id;
            // otherwise returns null.
            get { return Model.RoomId.HasValue ? Dictionaries.Room.Get(Model.RoomId) : null; }
        }

        public string ReservationInfo
        {
            get { return Model.ReservationId.HasValue ?
                string.Format("Reservation #{0}".Loc(), Model.ReservationId) : string.Empty; }
        }


        public string AuditSubjectInfoString
        {
            get
            {
                // Picks the first subject present, in order: room code, a reservation hyperlink, a
                // group booking hyperlink, and only when none is set the description of the audit
                // action type. For example, an entry with both a room and a reservation shows the
                // room.
                return Model.RoomId.HasValue ? "Room #".Loc() + Room.Code :
                    Model.ReservationId != null ?
                        string.Format("<a href='{0}'>Reservation #{1}</a>".Loc(),
                            HyperlinkGenerator.OpenBooking(Model.ReservationId.Value), Model.ReservationId) :
                        Model.GroupBookingId != null ?
                        string.Format("<a href='{0}'>Group # {1}</a>".Loc(),
                            HyperlinkGenerator.OpenGroupBooking(Model.GroupBookingId.Value), Model.GroupBookingId) :
                            EnumUtils.GetEnumFieldDescription(Model.AuditActionType);
            }
        }

        public bool HasDetails
        {
            get { return LogItems != null && LogItems.Any(); }
        }

        public DateTime AuditDate { get { return Model.AuditDate; } }
        public TimeSpan? Duration { get { return Model.Duration; } }
        public DateTime ModifiedDate { get { return Model.ModifiedDate; } }
        
        public PropertyAuditStatus Status {  get { return Model.PropertyAuditStatus; } }
        public string LastMessage { get { return Model.LastMessage; } }


        public string StatusString
        {
            get
            {
                // Single expects exactly one dictionary entry for the status and throws if there
                // is none or more than one.
                return Dictionaries.PropertyAuditStatus.Single(a => a.Key == Status).Value;
            }
        }

        NestedObservableCollection<PropertyAuditLogItem, PropertyAuditLogItemViewModel> _logItems;

        public NestedObservableCollection<PropertyAuditLogItem, PropertyAuditLogItemViewModel> LogItems
        {
            get
            {
                if (_logItems == null)
                {
                    // An empty or missing list yields null without caching, so each read rechecks
                    // the model; HasDetails then reads false.
                    if (Model.LogItems == null || Model.LogItems.Count == 0)
                        return null;

                    // Sorts the model's own list in place, earliest ModifiedDate first, so the
                    // wrapped view models appear in chronological order.
                    Model.LogItems.Sort((a, b) =>
                        (int)a.ModifiedDate.Subtract(b.ModifiedDate).TotalMilliseconds);


                    _logItems = new NestedObservableCollection<PropertyAuditLogItem, PropertyAuditLogItemViewModel>(
                        Model.LogItems,
                        a => new PropertyAuditLogItemViewModel(a),
                        () => new PropertyAuditLogItem());
                }
                return _logItems;
            }
        }

        protected override void OnModelUpdated()
        {
            // Clearing the cache makes the next LogItems read rebuild from the newly assigned
            // model.
            _logItems = null;
            ChangesAndErrorsTracker.AddObjects(_logItems);
            base.OnModelUpdated();
        }

        public PropertyAuditContentViewModel(PropertyAuditContent model, DictionaryRegistry dictionaries) : base(dictionaries)
        {
            this.UpdateModel(model);
        }
    }
}
