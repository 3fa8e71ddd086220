/*
 * Wraps a lodging reservation as a scheduler appointment. It is built either from the entity or
 * from a DTO converted through LodgingReservationDtoHelper. Begin and End cover the whole occupied
 * span from AssemblyStart to DisassemblyEnd, while BeginActual and EndActual give the stay itself;
 * the margin converter insets the bar by the difference. Rate, event type and room are looked up
 * by id in the shared dictionaries on each read. Group booking fields come back null when no group
 * booking is attached. IsSelected, IsForeign and NavigateUrl are view state whose change
 * notifications let the color converter and bindings refresh.
 */
using System;
using Torvitro.HMS.BL.Contracts.Events;
using Torvitro.HMS.Desktop.BookingScheduler;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Mvvm.Commands;

namespace Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineControl
{
    public class LodgingReservationAppointment : ContextAwareViewModel<LodgingReservation>, IAppointment
    {

        public LodgingReservationAppointment(LodgingReservation reservation, ViewModelContext context) : base(context)
        {
            UpdateModel(reservation);
        }

        public LodgingReservationAppointment(LodgingReservationDto lodgingReservationDto, ViewModelContext context) : base(context)
        {
            UpdateModel(LodgingReservationDtoHelper.GetLodgingReservation(lodgingReservationDto));
        }

        /// <summary>
        /// The scheduler positions the bar by these, so setup and teardown time count as occupying
        /// the hall.
        /// </summary>
        public DateTime Begin => base.Model.AssemblyStart;
        public DateTime End => base.Model.DisassemblyEnd;


        public DateTime BeginActual => base.Model.StartDate;
        public DateTime EndActual => base.Model.EndDate;

        /// <summary>
        /// Formats only the actual stay, while DateRangeFullStr includes assembly and disassembly.
        /// </summary>
        public string DateRangeStr => DateTimeFormatter.GetDateTimeSpan(base.Model.StartDate, base.Model.EndDate);
        public string DateRangeFullStr => DateTimeFormatter.GetDateTimeSpan(base.Model.AssemblyStart, base.Model.DisassemblyEnd);


        public RateViewModel Rate => base.Dictionaries.Rate.Get(Model.RateId);

        /// <summary>
        /// Null when no group booking is attached, as are GenericNo and Name below.
        /// </summary>
        public string Status => base.Model.GroupBooking?.Status;

        public int GuestsCount => base.Model.GuestsCount;
        public EventTypeViewModel EventType => base.Dictionaries.EventType.Get(base.Model.EventTypeId);

        public RoomViewModel Room => base.Dictionaries.Room.Get(base.Model.RoomId);
        public string Notes => base.Model.Notes;
        public string GenericNo => base.Model.GroupBooking?.GenericNo;
        public string Name => base.Model.GroupBooking?.Name;

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            // Raises a change notification even when the value is unchanged. The color converter
            // reads this to pick SelectedBrush.
            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        private bool _isForeign;
        /// <summary>
        /// Checked before IsSelected by the color converter, so it decides the brush when both are
        /// set.
        /// </summary>
        public bool IsForeign
        {
            get { return _isForeign; }
            set { _isForeign = value;
                OnPropertyChanged(nameof(IsForeign));
            }
        }

        private string _navigateUrl;
        public string NavigateUrl
        {
            get { return _navigateUrl; }
            set { _navigateUrl = value;
                OnPropertyChanged(nameof(NavigateUrl));
            }
        }
    }
}
