/*
 * Represents one hall as a scheduler resource row that owns the appointments for its room.
 * Reservations passed to the constructor are kept as a sequence and turned into appointment view
 * models only the first time Appointments is read. Without reservations the row stays empty.
 * Matches filters rows by a substring of the room code or name. The selection bounds are returned
 * unchanged, so a selection keeps exactly the dragged times.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.BookingScheduler;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.Commands;
using DevExpress.Mvvm;

namespace Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineControl
{
    public class LodgingResourceViewModel : ContextAwareViewModel<int>, IResource
    {
        private readonly BookingModuleViewModelContext _context;
        /// <summary>
        /// Enumerated once, on the first Appointments read, so a deferred query such as a Where is
        /// evaluated at that moment.
        /// </summary>
        private readonly IEnumerable<LodgingReservation> _reservations;

        public RoomViewModel Room { get; }

        private ObservableCollection<IAppointment> _appointments;
        public ObservableCollection<IAppointment> Appointments
        {
            get
            {
                // Built on first read and then cached. Assigning through the setter replaces the
                // lazily built collection and notifies bindings.
                return _appointments ?? (_appointments = new ObservableCollection<IAppointment>(BuildAppointments()));
            }
            set { _appointments = value;
                OnPropertyChanged(nameof(Appointments));
            }
        }

        private IEnumerable<IAppointment> BuildAppointments()
        {
            if (this._reservations == null)
                yield break;
            foreach (var reservation in _reservations)
            {
                yield return new LodgingReservationAppointment(reservation, _context);
            }
        }

        /// <summary>
        /// Reservations default to null, so a row can exist before any data is loaded.
        /// </summary>
        public LodgingResourceViewModel(BookingModuleViewModelContext context, RoomViewModel room, IEnumerable<LodgingReservation> reservations = null):base(context)
        {
            _context = context;
            _reservations = reservations;
            Room = room;
        }

        public bool Matches(string text)
        {
            // Contains is ordinal and case-sensitive, so "A1" does not match "a1". A null text
            // throws ArgumentNullException.
            return Room.Code.Contains(text) || Room.Name.Contains(text);
        }

        public DateTime GetSelectionStart(DateTime start, Timescale timescale)
        {
            return start;
        }

        public DateTime GetSelectionEnd(DateTime end, Timescale timescale)
        {
            return end;
        }
    }
}
