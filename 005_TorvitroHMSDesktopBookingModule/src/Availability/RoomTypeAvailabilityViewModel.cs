/*
 * Availability matrix for room types, with a category filter, a print command and a per-cell jump
 * to overbooking. The resources are the active room types outside the lodging and house classes.
 * Their distinct categories feed a lazily built selectable collection, whose selection is copied
 * into Availability.RoomTypeCategoriesIds whenever it changes and again after each model load.
 * Printing flattens the matrix rows into report rows and builds the report inside a task-manager
 * operation. The overbooking command opens a card for the date range of the currently selected
 * cell.
 */
using System.Windows.Input;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Reporting;
using Quirco.SimpleLocalizer;
using System.Collections.ObjectModel;
using Prism.Commands;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.BookingModule.Availability.Overbooking;
using Torvitro.HMS.Desktop.Common.Booking.Availability;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Prism.Navigation;

namespace Torvitro.HMS.Desktop.BookingModule.Availability
{
    public class RoomTypeAvailabilityViewModel : PropertyAvailabilityViewModel<RoomTypeViewModel>
    {
        private readonly IReportFactory _reportFactory;
        private readonly IModuleNavigationManager _navigationManager;
        private IdCollection<long, RoomTypeCategoryViewModel> _roomTypeCategories;
        private List<long> _roomTypeCategoriesIds;
        private ObservableCollection<NamedCommand> _contextCommands;
        #region Context commands

        private NamedCommand _cmdPrintAssignments;
        private NamedCommand _cmdGotoOverbooking;
        #endregion

        public RoomTypeAvailabilityViewModel(IModuleNavigationManager navigationManager, ViewModelContext context, 
            IAvailabilityServiceAsync availabilityService, IReportFactory reportFactory) 
            : base(navigationManager, context, availabilityService)
        {
            _reportFactory = reportFactory;
            _navigationManager = navigationManager;
        }

        public IdCollection<long, RoomTypeCategoryViewModel> RoomTypeCategories
        {
            get
            {
                // Built on first read. The selected-id list is created here and passed in, so the
                // selection state lives in _roomTypeCategoriesIds.
                if (_roomTypeCategories == null)
                {
                    if (_roomTypeCategoriesIds == null)
                    {
                        _roomTypeCategoriesIds = new List<long>();
                    }

                    // Categories come from the filtered room types, so a category that has no such
                    // room type is not offered.
                    List<RoomTypeCategoryViewModel> contentSource = GetResources().Select(x => x.RoomTypeCategory).Distinct().ToList();
                    _roomTypeCategories = new IdCollection<long, RoomTypeCategoryViewModel>(contentSource, 
                        _roomTypeCategoriesIds, a => a.Id, id => Context.Dictionaries.RoomTypeCategory.Get(id));

                    // Each selection change pushes the current ids into the availability filter.
                    // The handler reads the cached collection through the property.
                    _roomTypeCategories.SelectionChanged += (o, args) =>
                    {
                        Availability.RoomTypeCategoriesIds = RoomTypeCategories.SelectedIds.ToArray();
                    };
                }

                return _roomTypeCategories;
            }
        }



        public override bool CanFilterRoomTypeCategories => true;

        #region Implementation of PropertyAvailabilityEntityAsyncViewModel

        protected override IEnumerable<RoomTypeViewModel> GetResources()
        {
            // Active room types are kept unless their class system code is SysLodging or SysHouse.
            return Context.Dictionaries.RoomType.GetAllActive().Where(rt => rt.RoomTypeClass.SystemCode != RoomTypeClass.SysLodging && rt.RoomTypeClass.SystemCode != RoomTypeClass.SysHouse).ToList();
        }

        public ObservableCollection<NamedCommand> ContextCommands
        {
            get
            {
                // Created once on first read. It holds only the print command, while the
                // overbooking command goes into the availability context list.
                if (_contextCommands == null)
                {
                    _contextCommands = new ObservableCollection<NamedCommand>();
                    InitializeContextCommands(_contextCommands);
                }

                return _contextCommands;
            }
        }

        private void InitializeContextCommands(ObservableCollection<NamedCommand> contextCommands)
        {
            contextCommands.Add(CmdPrintAssignments);
        }

        public NamedCommand CmdPrintAssignments => _cmdPrintAssignments ?? (_cmdPrintAssignments = new NamedCommand(Loc("CmdPrint"), new DelegateCommand(CmdPrintAssignmentsExecute)).WithIcon("\uF02F"));

        private void CmdPrintAssignmentsExecute()
        {
            // Every matrix row is cast to a room-type row and expanded into report rows, and all
            // of them are flattened into one list under the Availability key.
            var dictionary = new Dictionary<string, object>
                {
                    {"Availability", Availability.Rows.SelectMany(r => AvailabilityReport.GetAvailabilityReports(r as AvailabilityRowForRoomTypeViewModel)).ToList()}
                };
            // Report creation runs as a task-manager operation, and the callback receives the
            // created report.
            Context.TaskManager.Execute(Operation.Create(Loc("Print availability rooms"), () => _reportFactory.CreateReport("Forms\\AvailabilityRooms", null, dictionary), true), report =>
            {
                // Holding left Shift opens the report designer instead of rendering the report and
                // showing the dialog.
                if (Keyboard.IsKeyDown(Key.LeftShift))
                {
                    report.ShowDesign();
                }
                else
                {
                    report.Render();
                    report.ShowDialog();
                }
            });
        }

        protected override void InitializeAvailabilityContextCommands(ObservableCollection<NamedCommand> contextCommands)
        {
            base.InitializeAvailabilityContextCommands(contextCommands);
            contextCommands.Add(CmdGotoOverbooking);
        }

        public NamedCommand CmdGotoOverbooking => _cmdGotoOverbooking ?? (_cmdGotoOverbooking = new NamedCommand(Loc("Overbooking..."), new DelegateCommand(CmdGotoOverbookingListExecute)));

        private void CmdGotoOverbookingListExecute()
        {
            // Without an availability matrix or a selected cell, the command does nothing.
            if (Availability?.CurrentCell != null)
            {
                // A new view model and command are built on each call. The navigation manager is
                // also passed as the booking module view model.
                new OverbookingCommand(_navigationManager, new OverbookingViewModel(Context, _navigationManager as BookingModuleViewModel, Availability.CurrentCell.DateRange)).Execute();
            }
        }

        #endregion

        #region Overrides of AvailabilityEntityAsyncViewModel

        protected override void OnModelLoaded(AvailabilityModel model)
        {
            base.OnModelLoaded(model);
            // Reading RoomTypeCategories here builds the collection if needed. The current
            // selection is then applied again to the loaded availability, so the category filter
            // persists across reloads.
            if (RoomTypeCategories?.SelectedIds != null)
            {
                Availability.RoomTypeCategoriesIds = RoomTypeCategories.SelectedIds.ToArray();
            }
        }

        #endregion
    }
}
