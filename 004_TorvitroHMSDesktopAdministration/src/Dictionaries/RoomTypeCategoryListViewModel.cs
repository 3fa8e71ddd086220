/*
 * Room type category list screen: the DictionaryListViewModel base drives loading, refreshing and
 * saving and calls the overrides here for the data. Each data override calls one
 * administration-service method as soon as it runs and wraps the result in an Operation with a
 * localized caption. BuildViewModel turns each loaded entity into a RoomTypeCategoryAdminViewModel
 * that shares this screen's Context and both services.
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
    public class RoomTypeCategoryListViewModel : DictionaryListViewModel<RoomTypeCategoryAdminViewModel, RoomTypeCategory>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        protected IModalDialogService _modalDialogService;

        public RoomTypeCategoryListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager) : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        /// <summary>
        /// Every row receives the same service instances the list was given, so the rows and the
        /// list share one set of services.
        /// </summary>
        protected override RoomTypeCategoryAdminViewModel BuildViewModel(RoomTypeCategory model)
        {
            return new RoomTypeCategoryAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<RoomTypeCategory>> RefreshAllTask()
        {
            return new Operation<List<RoomTypeCategory>>("RefreshAllTask".Loc(), _adminService.RefreshAllRoomTypeCategoriesAsync());
        }

        protected override Operation<List<RoomTypeCategory>> GetAllTask()
        {
            return new Operation<List<RoomTypeCategory>>("GetAllTask".Loc(), _adminService.GetAllRoomTypeCategoriesAsync());
        }

        protected override Operation<List<RoomTypeCategory>> SaveTask()
        {
            // GetChangedModels is read at the moment SaveTask runs, so only edits made before then
            // go into this save; the save method is called immediately, not when the Operation is
            // later awaited.
            return new Operation<List<RoomTypeCategory>>("SaveTask".Loc(), _adminService.SaveRoomTypeCategoriesAsync(GetChangedModels()));
        }
    }
}
