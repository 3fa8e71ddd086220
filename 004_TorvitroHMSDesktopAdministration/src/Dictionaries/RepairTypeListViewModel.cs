/*
 * Supplies the service request type dictionary list with its rows and its load, refresh and save
 * steps. Each RepairType model is wrapped in a RepairTypeAdminViewModel carrying this list's
 * context and both services. The three overrides return the matching administration service calls
 * as Operations with localized titles.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Service request type list editor: loading, refreshing and saving go through the administration service.
    /// </summary>
    public class RepairTypeListViewModel : DictionaryListViewModel<RepairTypeAdminViewModel, RepairType>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        public RepairTypeListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override RepairTypeAdminViewModel BuildViewModel(RepairType model)
        {
            // Each row is built with the same services and context this list holds.
            return new RepairTypeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<RepairType>> RefreshAllTask()
        {
            return new Operation<List<RepairType>>("RefreshAllTask".Loc(), _adminService.RefreshAllRepairTypesAsync());
        }

        protected override Operation<List<RepairType>> GetAllTask()
        {
            return new Operation<List<RepairType>>("GetAllTask".Loc(), _adminService.GetAllRepairTypesAsync());
        }

        protected override Operation<List<RepairType>> SaveTask()
        {
            // Only the models GetChangedModels reports are saved; ToList takes them at call time,
            // and the service method is invoked as the Operation is created.
            return new Operation<List<RepairType>>("SaveTask".Loc(), _adminService.SaveRepairTypesAsync(GetChangedModels().ToList()));
        }
    }
}
