/*
 * Fills in the DictionaryListViewModel hooks for the administration list of
 * ExternalDeviceInterface entries. The base asks BuildViewModel to turn each model into an
 * ExternalDeviceInterfaceAdminViewModel. It obtains its load, reload and save work from the three
 * task methods. Each task method returns an Operation that carries a caption localized with Loc()
 * and the task of one administration service call.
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
    public class ExternalDeviceInterfaceListViewModel : DictionaryListViewModel<ExternalDeviceInterfaceAdminViewModel, ExternalDeviceInterface>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        public ExternalDeviceInterfaceListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override ExternalDeviceInterfaceAdminViewModel BuildViewModel(ExternalDeviceInterface model)
        {
            // Each row gets the same Context and the same two services that this list holds.
            return new ExternalDeviceInterfaceAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<ExternalDeviceInterface>> RefreshAllTask()
        {
            // The refresh call is started here, while the Operation is being built, rather than
            // when the base later uses the Operation.
            return new Operation<List<ExternalDeviceInterface>>("RefreshAllTask".Loc(), _adminService.RefreshAllExternalDeviceInterfacesAsync());
        }

        protected override Operation<List<ExternalDeviceInterface>> GetAllTask()
        {
            return new Operation<List<ExternalDeviceInterface>>("GetAllTask".Loc(), _adminService.GetAllExternalDeviceInterfacesAsync());
        }

        protected override Operation<List<ExternalDeviceInterface>> SaveTask()
        {
            // GetChangedModels is evaluated at the moment SaveTask runs. Only the rows changed by
            // then are passed to the save call.
            return new Operation<List<ExternalDeviceInterface>>("SaveTask".Loc(), _adminService.SaveExternalDeviceInterfacesAsync(GetChangedModels()));
        }
    }
}
