/*
 * Backs the hall timeline control: it holds the hall rows, the visible start date and the view
 * mode, and exposes commands to page the date and to open a reservation. The constructor fills the
 * rows from the RoomHalls dictionary without reservations and starts at the property's current
 * date. An owner such as LodgingTimelineViewModel later replaces AvailableHalls with rows that
 * carry reservations. Paging moves StartDate by a day, a week or a month according to ViewMode.
 * Opening an appointment navigates by hyperlink to its group booking's events section.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.Desktop.BookingScheduler;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Prism.Commands;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineControl
{
    public class LodgingTimelineControlViewModel : ContextAwareViewModel<int>
    {
        private readonly BookingModuleViewModelContext _context;
        /// <summary>
        /// Replaced as a whole when data reloads. The setter's notification makes the bound control
        /// pick up the new rows.
        /// </summary>
        private ObservableCollection<LodgingResourceViewModel> _availableHalls;

        private ICommand _openAppointmentCommand;
        private ICommand _cmdPrevDate;
        private ICommand _cmdNextDate;

        public ObservableCollection<LodgingResourceViewModel> AvailableHalls
        {
            get { return _availableHalls; }
            set
            {
                _availableHalls = value;
                OnPropertyChanged(nameof(AvailableHalls));
            }
        }

        public ICommand OpenAppointmentCommand
        {
            get {
                // Created lazily on first read. The command parameter must be a
                // LodgingReservationAppointment.
                return _openAppointmentCommand ?? (_openAppointmentCommand = new DelegateCommand<LodgingReservationAppointment>(
                    OpenAppointmentCommandExecute));
            }
            set
            {
                _openAppointmentCommand = value;
                OnPropertyChanged(nameof(OpenAppointmentCommand));
            }

        }

        /// <summary>
        /// Marked as depending on StartDate. DateTime inequality compares ticks, so a differing
        /// time of day alone also makes this true.
        /// </summary>
        [AffectedByProperties(nameof(StartDate))]
        public bool ResetDateButtonIsAvailable => StartDate != Context.CurrentProperty.CurrentDate;

        /// <summary>
        /// Built once and cached with a localized label and an icon.
        /// </summary>
        public ICommand CmdPrevDate => _cmdPrevDate ?? (
                                           _cmdPrevDate =
                                               new NamedCommand(Loc("CmdPreviousDay"), new DelegateCommand(CmdPrevDateExecute))
                                           .WithIcon("\xF060", true)
                                           );
        public ICommand CmdNextDate => _cmdNextDate ?? (
                                           _cmdNextDate =
                                               new NamedCommand(Loc("CmdNextDay"), new DelegateCommand(CmdNextDateExecute))
                                           .WithIcon("\xF061", true)
                                           );


        private void CmdPrevDateExecute()
        {
            // Any definition other than Day or Week steps by a month. AddMonths clamps the day, so
            // stepping back one month from the 31st of March lands on the last day of February.
            if (ViewMode.Def == TimelineViewDefinition.Day)
                StartDate = StartDate.AddDays(-1);
            else if (ViewMode.Def == TimelineViewDefinition.Week)
                StartDate = StartDate.AddDays(-7);
            else
                StartDate = StartDate.AddMonths(-1);
        }
        private void CmdNextDateExecute()
        {
            // Forward counterpart of CmdPrevDateExecute. From the 31st of January a month step
            // gives the 28th or 29th of February, and stepping back from there does not return to
            // the 31st.
            if (ViewMode.Def == TimelineViewDefinition.Day)
                StartDate = StartDate.AddDays(1);
            else if (ViewMode.Def == TimelineViewDefinition.Week)
                StartDate = StartDate.AddDays(7);
            else
                StartDate = StartDate.AddMonths(1);
        }

        /// <summary>
        /// The link targets obj.Model.GroupBookingId and anchors on its events section. A null
        /// parameter throws NullReferenceException at obj.Model.
        /// </summary>
        private void OpenAppointmentCommandExecute(LodgingReservationAppointment obj)
        {
            Context.HyperlinkManager.Navigate(
                new HyperlinkUri(HyperlinkGenerator.OpenGroupBooking(obj.Model.GroupBookingId, BL.Contracts.Booking.Groups.GroupBookingLink.AnchorEvents)));
        }

        public LodgingTimelineControlViewModel(BookingModuleViewModelContext context) : base(context)
        {
            _context = context;

            // Rows start without reservations, so every hall shows empty until an owner replaces
            // AvailableHalls.
            AvailableHalls = new ObservableCollection<LodgingResourceViewModel>(this.Context.Dictionaries.RoomHalls.Cast<RoomViewModel>().Select(r =>
                new LodgingResourceViewModel(_context, r)));

            // Starting at the current date makes ResetDateButtonIsAvailable false at first.
            StartDate = Context.CurrentProperty.CurrentDate;
        }

        /// <summary>
        /// Shown by default; LodgingTimelineViewModel switches it off for its embedded timeline.
        /// </summary>
        private bool _showDateNavigator = true;
        public bool ShowDateNavigator
        {
            get { return _showDateNavigator; }
            set { _showDateNavigator = value;
                OnPropertyChanged(nameof(ShowDateNavigator));
            }
        }

        private DateTime _startDate;
        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value;
                OnPropertyChanged(nameof(StartDate));
            }
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged; 
        /// <summary>
        /// Raises SelectionChanged with this view model as sender, and does nothing when no handler
        /// is attached.
        /// </summary>
        public void FireSelectionChanged(SelectionChangedEventArgs selection)
        {
            this.SelectionChanged?.Invoke(this, selection); 
        }

        private List<KeyValuePair<TimeLineViewMode, string>> _viewModes;
        public List<KeyValuePair<TimeLineViewMode, string>> ViewModes
        {
            get
            {
                // Built once. The week entry alone sets a one-hour timescale; day and month pass
                // only the definition.
                if (_viewModes == null)
                {
                    _viewModes = new List<KeyValuePair<TimeLineViewMode, string>>()
                    {
                        new KeyValuePair<TimeLineViewMode, string>(new TimeLineViewMode(TimelineViewDefinition.Day), Loc("Day")),
                        new KeyValuePair<TimeLineViewMode, string>(new TimeLineViewMode(TimelineViewDefinition.Week, Timescale.Hour1), Loc("Week")),
                        new KeyValuePair<TimeLineViewMode, string>(new TimeLineViewMode(TimelineViewDefinition.Month), Loc("Month")),

                    };
                }
                return _viewModes;
            }
        }
        /// <summary>
        /// Starts in Day view with a null timescale, so the date commands step one day until the
        /// mode changes.
        /// </summary>
        private TimeLineViewMode _viewMode = new TimeLineViewMode(TimelineViewDefinition.Day, null);
        public TimeLineViewMode ViewMode
        {
            get { return _viewMode; }
            set
            {
                _viewMode = value;
                OnPropertyChanged(nameof(ViewMode));
            }
        }
    }
}
