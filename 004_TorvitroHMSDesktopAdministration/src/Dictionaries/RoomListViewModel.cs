/*
 * Backs the administrative list of rooms, where each Room entity is wrapped in a
 * RoomAdminViewModel. Loading, refreshing and saving go through the administration service, and
 * each call is wrapped in a localized Operation that the base list class consumes. New rooms are
 * prefilled from the current property date and from the last room in the list. Opening a room
 * navigates to its details card.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class RoomListViewModel : DictionaryListViewModel<RoomAdminViewModel, Room>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;
        protected override void OnModelCreated(Room model)
        {
            base.OnModelCreated(model);

            // Both cleaning dates start at the current property's CurrentDate.
            model.SpringCleanDate = Context.CurrentProperty.CurrentDate;
            model.DryCleanDate = Context.CurrentProperty.CurrentDate;

            // A new room takes its room type, location and exposure from the last item in the
            // list; when the list is empty these keep the model's defaults.
            var last = Items.LastOrDefault();
            if (last != null)
            {
                model.RoomTypeId = last.RoomTypeId;
                model.LocationId = last.LocationId;
                model.ExposureId = last.ExposureId;
            }

        }

        protected override void CmdOpenItemExecute(RoomAdminViewModel viewModel)
        {
            // Builds a card activation command for the RoomDetailsView card that carries the
            // chosen view model, then runs it at once with a null parameter.
            new CardActivationDelegateCommand(NavigationManager, "--",
                () => new CardActivationIntent(NavigationManager, "--", "RoomDetailsView", viewModel)).Execute(null);
        }

        public RoomListViewModel(IAdministrationServiceAsync adminService, 
            IInfrastructureServiceAsync infrastructureService, 
            ViewModelContext context, 
            AdministrationModuleViewModel navigationManager) : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override RoomAdminViewModel BuildViewModel(Room model)
        {
            return new RoomAdminViewModel(model, Context, _adminService, _infrastructureService);
        }


        protected override Operation<List<Room>> RefreshAllTask()
        {
            return new Operation<List<Room>>("RefreshAllTask".Loc(), _adminService.RefreshAllRoomsAsync(), false);
        }

        protected override Operation<List<Room>> GetAllTask()
        {
            return new Operation<List<Room>>("GetAllTask".Loc(), _adminService.GetAllRoomsAsync(), false);
        }

        protected override Operation<List<Room>> SaveTask()
        {
            // Only the models that the base class reports as changed are sent to the service.
            return new Operation<List<Room>>("SaveTask".Loc(), _adminService.SaveRoomsAsync(GetChangedModels()), false);
        }
    }
}
