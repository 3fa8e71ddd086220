/*
 * Provides the administration list of ExternalDevice entries by overriding the hooks of
 * DictionaryListViewModel. BuildViewModel wraps each loaded ExternalDevice in an
 * ExternalDeviceAdminViewModel. GetAllTask, RefreshAllTask and SaveTask each give the base an
 * Operation around the matching administration service call. Each of these Operations is captioned
 * with a key run through Loc().
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class ExternalDeviceListViewModel : DictionaryListViewModel<ExternalDeviceAdminViewModel, ExternalDevice>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        public ExternalDeviceListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override ExternalDeviceAdminViewModel BuildViewModel(ExternalDevice model)
        {
            // Every row view model shares this list's Context and its administration and
            // infrastructure services.
            return new ExternalDeviceAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<ExternalDevice>> RefreshAllTask()
        {
            return new Operation<List<ExternalDevice>>("RefreshAllTask".Loc(), _adminService.RefreshAllExternalDevicesAsync());
        }

        protected override Operation<List<ExternalDevice>> GetAllTask()
        {
            return new Operation<List<ExternalDevice>>("GetAllTask".Loc(), _adminService.GetAllExternalDevicesAsync());
        }

        protected override Operation<List<ExternalDevice>> SaveTask()
        {
            // The save call starts as soon as this method is called. The changed-model set it
            // receives is the one present at that moment.
            return new Operation<List<ExternalDevice>>("SaveTask".Loc(), _adminService.SaveExternalDevicesAsync(GetChangedModels()));
        }
    }
}
