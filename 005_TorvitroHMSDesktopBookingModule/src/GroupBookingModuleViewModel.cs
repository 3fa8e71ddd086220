/*
 * Defines the groups module entry of the desktop shell: its hot key, icon and localized name, one
 * extra main command for creating a group booking, and the navigation sections it offers. The
 * groups list section is always present. Events, blocks under pickup and the halls timeline appear
 * only when the current user's permissions allow them. Each section builds its view model through
 * a factory, and two navigation methods open a group booking by id or by generic number,
 * optionally moving to a named anchor.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.Desktop.BookingModule.Availability;
using Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineView;
using Torvitro.HMS.Desktop.BookingModule.Groups.Booking;
using Torvitro.HMS.Desktop.BookingModule.Groups.Commands;
using Torvitro.HMS.Desktop.BookingModule.Groups.GroupBookingList;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Security;
using Prism.Events;
using Prism.Regions;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.Common.Reporting;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule
{
    public class GroupBookingModuleViewModel : TorvitroModuleViewModel
    {
        private readonly BookingModuleViewModel _navigationModel;
        private readonly BookingModuleViewModelContext _context;
        private readonly IAvailabilityServiceAsync _availabilityService;
        private readonly IReportFactory _reportFactory;
        public GroupBookingModuleViewModel(IRecentItemsModel recent, BookingModuleViewModel navigationModel, BookingModuleViewModelContext context, IRegionManager regionManager, IEventAggregator eventAggregator, IModalDialogService modalDialogService, IAvailabilityServiceAsync availabilityService, IReportFactory reportFactory)
            : base(context.ClientContext, recent, regionManager, eventAggregator, modalDialogService)
        {
            _navigationModel = navigationModel;
            _context = context;
            _availabilityService = availabilityService;
            _reportFactory = reportFactory;
        }

        public override Key HotKey => Key.D2;

        public override string ModuleIcon => ((char) 0xF0C0).ToString();

        public override string ModuleName => "GroupBookingModuleViewModel_ModuleName_GroupsModule".Loc();

        protected override ObservableCollection<IModuleCommand> InitializeMainCommands()
        {
            // The base commands come first, and the new group booking command is appended after
            // them.
            var result = base.InitializeMainCommands();
            result.Add(new NewGroupBookingCommand(this, _navigationModel, _context));
            return result;
        }

        protected override ObservableCollection<NavigationIntent> InitializeSections()
        {
            var result = base.InitializeSections();
            // The factory lambdas create their view models only when invoked, not while this
            // section list is being built.
            result.Add(new ViewNavigationIntent(this, "Groups".Loc(), "GroupBookingListView", () => new GroupBookingListViewModel(this, _context)) { Icon = ((char)0xF0C0).ToString() });

            if (TorvitroPermission.Events_Access.IsPermissionAllowed())
                result.Add(new ViewNavigationIntent(this, "Events".Loc(), "GroupBookingEventsListView", () => new GroupBookingEventsListViewModel(this, _context)) { Icon = ((char) 0xF145).ToString() });

            if (TorvitroPermission.GroupBooking_FreeBlocks.IsPermissionAllowed())
                result.Add(new ViewNavigationIntent(this, "Blocks under pickup".Loc(), "PropertyAvailabilityView", () => new BlockAvailabilityViewModel(this, _context, _availabilityService, _reportFactory)) { Icon = ((char)0xF00A).ToString() });

            // The halls timeline needs both the general events permission and its own timeline
            // permission; lacking either one hides it.
            if (TorvitroPermission.Events_Access.IsPermissionAllowed() && TorvitroPermission.Events_LodgingTimeline.IsPermissionAllowed())
                result.Add(new ViewNavigationIntent(this, "Halls timeline".Loc(), "LodgingTimelineView", () => new LodgingTimelineViewModel(_context)) { Icon = ((char)0xF0CE).ToString() });
            return result;
        }

        /// <summary>
        /// The entity carries only the id and the current property id; every other field is left at
        /// its default when the booking view model is built around it.
        /// </summary>
        [NavigationMethod]
        protected void OpenGroupBooking(long id, string anchorName = null)
        {
            var entityModel = new GroupBooking {Id = id, PropertyId = _context.CurrentProperty.Id};
            var viewModel = new GroupBookingViewModel(new GroupBookingModel(entityModel), _context, _navigationModel, true);

            new OpenGroupBookingCommand(this, viewModel).Execute();
            
            // This runs after the open command has executed, and a null or empty anchor name skips
            // it.
            if (!string.IsNullOrEmpty(anchorName))
                viewModel.TryNavigateToAnchor(anchorName);
        }

        /// <summary>
        /// Follows the same steps as OpenGroupBooking, but the entity is keyed by the generic
        /// number, and its id stays at the default of zero.
        /// </summary>
        [NavigationMethod]
        protected void OpenGroupBookingByGenericNo(string genericNo, string anchorName = null)
        {
            var entityModel = new GroupBooking { GenericNo = genericNo, PropertyId = _context.CurrentProperty.Id };
            var viewModel = new GroupBookingViewModel(new GroupBookingModel(entityModel), _context, _navigationModel, true);

            new OpenGroupBookingCommand(this, viewModel).Execute();
            
            if (!string.IsNullOrEmpty(anchorName))
                viewModel.TryNavigateToAnchor(anchorName);
        }
    }
}
