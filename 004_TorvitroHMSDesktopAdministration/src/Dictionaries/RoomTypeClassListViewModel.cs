/*
 * Room type class list screen. DictionaryListViewModel supplies the list behaviour and calls these
 * overrides to build rows and to fetch, refresh and save data. Each fetch or save override calls
 * the matching administration-service method right away and hands the result to an Operation whose
 * caption is looked up through Loc(). Each row is a RoomTypeClassAdminViewModel holding the list's
 * Context and services.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class RoomTypeClassListViewModel : DictionaryListViewModel<RoomTypeClassAdminViewModel, RoomTypeClass>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        protected IModalDialogService _modalDialogService;

        public RoomTypeClassListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager) : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override RoomTypeClassAdminViewModel BuildViewModel(RoomTypeClass model)
        {
            // Rows get this list's Context and both services, so row-level and list-level work use
            // the same instances.
            return new RoomTypeClassAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<RoomTypeClass>> RefreshAllTask()
        {
            return new Operation<List<RoomTypeClass>>("RefreshAllTask".Loc(), _adminService.RefreshAllRoomTypeClassesAsync());
        }

        protected override Operation<List<RoomTypeClass>> GetAllTask()
        {
            return new Operation<List<RoomTypeClass>>("GetAllTask".Loc(), _adminService.GetAllRoomTypeClassesAsync());
        }

        protected override Operation<List<RoomTypeClass>> SaveTask()
        {
            // Only models reported by GetChangedModels at call time are sent; the service call
            // starts as soon as SaveTask is invoked.
            return new Operation<List<RoomTypeClass>>("SaveTask".Loc(), _adminService.SaveRoomTypeClassesAsync(GetChangedModels()));
        }
    }
}
