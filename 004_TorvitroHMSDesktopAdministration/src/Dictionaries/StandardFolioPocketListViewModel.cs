/*
 * Lists standard folio pockets for administration by filling in the entity-specific parts of the
 * generic dictionary list base. BuildViewModel wraps each StandardFolioPocket in an admin view
 * model, and the three task methods give the base service operations for reloading, loading and
 * saving. Every wrapped item receives this list's context and both services. Saving sends only
 * what GetChangedModels returns.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class StandardFolioPocketListViewModel
        : DictionaryListViewModel<StandardFolioPocketAdminViewModel, StandardFolioPocket>
    {
        protected IAdministrationServiceAsync _adminService;

        protected IInfrastructureServiceAsync _infrastructureService;

        protected IModalDialogService _modalDialogService;

        /// <summary>
        /// Both services are stored for BuildViewModel and the task methods, and the navigation
        /// manager and context go to the base.
        /// </summary>
        public StandardFolioPocketListViewModel(
            IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService,
            ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override StandardFolioPocketAdminViewModel BuildViewModel(StandardFolioPocket model)
        {
            return new StandardFolioPocketAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        /// <summary>
        /// The service method is invoked as soon as this runs; the Operation only pairs its task
        /// with a localized title.
        /// </summary>
        protected override Operation<List<StandardFolioPocket>> RefreshAllTask()
        {
            return new Operation<List<StandardFolioPocket>>(
                "RefreshAllTask".Loc(),
                _adminService.RefreshAllStandardFolioPocketsAsync());
        }

        protected override Operation<List<StandardFolioPocket>> GetAllTask()
        {
            return new Operation<List<StandardFolioPocket>>(
                "GetAllTask".Loc(),
                _adminService.GetAllStandardFolioPocketsAsync());
        }

        /// <summary>
        /// GetChangedModels is evaluated when SaveTask is called, so edits made afterwards are not
        /// part of this save.
        /// </summary>
        protected override Operation<List<StandardFolioPocket>> SaveTask()
        {
            return new Operation<List<StandardFolioPocket>>(
                "SaveTask".Loc(),
                _adminService.SaveStandardFolioPocketsAsync(GetChangedModels()));
        }
    }
}
