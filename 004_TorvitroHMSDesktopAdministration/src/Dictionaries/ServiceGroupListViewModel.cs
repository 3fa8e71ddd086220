/*
 * Backs the service-group dictionary list. Its overrides of the dictionary list base load all
 * groups, refresh them and save the changed ones through the administration service. Each call is
 * wrapped in an Operation with a localized title. Every group entity is shown through a
 * ServiceGroupAdminViewModel built with the shared context and both services. Unlike the room-type
 * list, it does not override how an item is opened.
 */
using System.Collections.Generic;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.BL.Contracts.Async;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
  public class ServiceGroupListViewModel : DictionaryListViewModel<ServiceGroupAdminViewModel, ServiceGroup>
  {
    #region Members

    protected IAdministrationServiceAsync _adminService;
    protected IInfrastructureServiceAsync _infrastructureService;
    protected IModalDialogService _modalDialogService;

    #endregion

    #region Constructors

    /// <summary>
    /// Navigation manager and context are handled by the base class. The two services are kept for
    /// BuildViewModel and the operations below.
    /// </summary>
    public ServiceGroupListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager)
      : base(navigationManager, context)
    {
      _adminService = adminService;
      _infrastructureService = infrastructureService;
    }

    #endregion


    #region Overrides

    protected override ServiceGroupAdminViewModel BuildViewModel(ServiceGroup model)
    {
      // Passing both services here lets each row reach them without resolving them itself.
      return new ServiceGroupAdminViewModel(model, Context, _adminService, _infrastructureService);
    }
    #endregion

    protected override Operation<List<ServiceGroup>> RefreshAllTask()
    {
      // The refresh and get operations differ only in the service method they wrap.
      return new Operation<List<ServiceGroup>>(Loc("RefreshAllTask"), _adminService.RefreshAllServiceGroupsAsync(), false);
    }

    protected override Operation<List<ServiceGroup>> GetAllTask()
    {
      return new Operation<List<ServiceGroup>>(Loc("GetAllTask"), _adminService.GetAllServiceGroupsAsync(), false);
    }

    protected override Operation<List<ServiceGroup>> SaveTask()
    {
      // GetChangedModels decides the payload, so unchanged groups are never sent to the service.
      return new Operation<List<ServiceGroup>>(Loc("SaveTask"), _adminService.SaveServiceGroupsAsync(GetChangedModels()), false);
    }
  }
}
