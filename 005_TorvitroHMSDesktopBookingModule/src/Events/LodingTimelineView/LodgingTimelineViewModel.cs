/*
 * Drives the hall timeline page as a Prism navigation target. Each navigation to it, and each
 * Refresh, loads lodging reservations dated from two months before the property's current date
 * through the group booking service. The load runs as a named operation on the context's task
 * manager. DataLoaded then rebuilds the timeline's hall rows, giving each hall only the
 * reservations whose RoomId matches its id. The embedded timeline view model is created lazily
 * with its date navigator hidden, and the context command list holds only the refresh command.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineControl;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Prism.Regions;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using DevExpress.Mvvm;
using Torvitro.HMS.BL.Contracts.Events;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineView
{
    public class LodgingTimelineViewModel : ContextAwareViewModel<int>, INavigationAware
    {
        private readonly BookingModuleViewModelContext _context;


        private LodgingTimelineControlViewModel _timeline;
        /// <summary>
        /// Created on first read, so hall rows from its constructor exist before any reservations
        /// arrive.
        /// </summary>
        public LodgingTimelineControlViewModel Timeline => _timeline ?? (_timeline = new LodgingTimelineControlViewModel(_context)
        {
            ShowDateNavigator = false
        });

        public LodgingTimelineViewModel(BookingModuleViewModelContext context) : base(context)
        {
            _context = context;
        }
        
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            LoadData();
        }


        /// <summary>
        /// Always true, so Prism reuses this instance for every navigation to the view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        private void LoadData()
        {
            // FindLodgingReservationsAsync is called at once and its task is wrapped in the
            // operation, with DataLoaded as the callback receiving the list. The filter sets only
            // DateFrom, two calendar months back, with AddMonths clamping the day.
            this.Context.TaskManager.Execute(new Operation<System.Collections.Generic.List<LodgingReservation>>(Loc("Loading hall reservations"),
                _context.GroupBookingService.FindLodgingReservationsAsync(new LodgingReservationFilter()
                {
                    DateFrom = _context.CurrentProperty.CurrentDate.AddMonths(-2)
                }), false), DataLoaded);

        }

        private void DataLoaded(System.Collections.Generic.List<LodgingReservation> reservations)
        {
            // The setter's notification makes the timeline rebind to the new rows. Each row's
            // Where is deferred and runs when that row first builds its appointments.
            Timeline.AvailableHalls =
                new ObservableCollection<LodgingResourceViewModel>(Context.Dictionaries.RoomHalls.Cast<RoomViewModel>().Select(r =>
                    new LodgingResourceViewModel(_context, r, reservations.Where(res => res.RoomId == r.Id))));
        }

        private ObservableCollection<NamedCommand> _contextCommands;
        /// <summary>
        /// Built on first read and holds only CmdRefresh.
        /// </summary>
        public ObservableCollection<NamedCommand> ContextCommands => _contextCommands ?? (_contextCommands = InitializeContextCommands(new ObservableCollection<NamedCommand>()));

        private ObservableCollection<NamedCommand> InitializeContextCommands(ObservableCollection<NamedCommand> coll)
        {
            coll.Add(CmdRefresh);
            return coll;
        }

        private NamedCommand _cmdRefresh;

        /// <summary>
        /// Displayed as an icon only; the localized label stays on the command.
        /// </summary>
        public NamedCommand CmdRefresh => _cmdRefresh ?? (_cmdRefresh = new NamedCommand(
                                              Loc("Refresh"),
                                              new DelegateCommand(CmdRefreshExecute))
                                          .WithIcon("\xF021")
                                          .WithIconOnly());

        private void CmdRefreshExecute()
        {
            // Repeats the navigation load, reading the current date again for the filter.
            LoadData();
        }
    }
}
