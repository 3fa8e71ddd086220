/*
 * Rate adjustment reason dictionary editor. The generic list is told how to wrap each
 * ManualRateChangeReason in a ManualRateChangeReasonAdminViewModel, and which administration
 * service call backs each of its three operations.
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
    /// Rate adjustment reason list editor: loading, refreshing and saving go through the administration service.
    /// </summary>
    public class ManualRateChangeReasonListViewModel : DictionaryListViewModel<ManualRateChangeReasonAdminViewModel, ManualRateChangeReason>
    {
        /// <summary>
        /// Set once in the constructor, after the base constructor has run. The list calls only the
        /// administration service itself and hands the infrastructure service on to rows.
        /// </summary>
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        public ManualRateChangeReasonListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override ManualRateChangeReasonAdminViewModel BuildViewModel(ManualRateChangeReason model)
        {
            // Each call yields a new row carrying the list's Context and both services.
            return new ManualRateChangeReasonAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<ManualRateChangeReason>> RefreshAllTask()
        {
            // The title key string passes through Loc(), and the other dictionary lists use the
            // same key strings.
            return new Operation<List<ManualRateChangeReason>>("RefreshAllTask".Loc(), _adminService.RefreshAllManualRateChangeReasonsAsync());
        }

        protected override Operation<List<ManualRateChangeReason>> GetAllTask()
        {
            return new Operation<List<ManualRateChangeReason>>("GetAllTask".Loc(), _adminService.GetAllManualRateChangeReasonsAsync());
        }

        protected override Operation<List<ManualRateChangeReason>> SaveTask()
        {
            // Sends the entities that GetChangedModels returns, fixed into a new list as this
            // method runs; the list is empty if that call returns nothing.
            return new Operation<List<ManualRateChangeReason>>("SaveTask".Loc(), _adminService.SaveManualRateChangeReasonsAsync(GetChangedModels().ToList()));
        }
    }
}
