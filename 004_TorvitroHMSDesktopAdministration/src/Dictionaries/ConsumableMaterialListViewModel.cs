/*
 * A list screen for consumable materials. It supplies the dictionary list base with three
 * service-backed operations (get, refresh, save) and a factory that wraps each entity in a
 * ConsumableMaterialAdminViewModel. It has no open-item or CreateModel override, so both of these
 * come from the base class.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Store;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using static Quirco.Common.Mvvm.Dialogs.IModalDialogService;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class ConsumableMaterialListViewModel : DictionaryListViewModel<ConsumableMaterialAdminViewModel, ConsumableMaterial>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        public ConsumableMaterialListViewModel(IAdministrationServiceAsync adminService
            , IInfrastructureServiceAsync infrastructureService
            , ViewModelContext context
            , AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        /// <summary>
        /// Gives every row the same context and services, so each row view model can use them on
        /// its own.
        /// </summary>
        protected override ConsumableMaterialAdminViewModel BuildViewModel(ConsumableMaterial model)
        {
            return new ConsumableMaterialAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<ConsumableMaterial>> RefreshAllTask()
        {
            // The service call is made when the base asks for this task; the first argument is the
            // localized caption key.
            return new Operation<List<ConsumableMaterial>>(Loc("RefreshAllTask"), _adminService.RefreshAllConsumableMaterialsAsync(), false);
        }
        protected override Operation<List<ConsumableMaterial>> GetAllTask()
        {
            return new Operation<List<ConsumableMaterial>>(Loc("GetAllTask"), _adminService.GetAllConsumableMaterialsAsync(), false);
        }
        protected override Operation<List<ConsumableMaterial>> SaveTask()
        {
            // Only changed models go to the service, and the returned list is what the base gets
            // back from the save.
            return new Operation<List<ConsumableMaterial>>(Loc("SaveTask"), _adminService.SaveConsumableMaterialsAsync(GetChangedModels()), false);
        }

    }
}
