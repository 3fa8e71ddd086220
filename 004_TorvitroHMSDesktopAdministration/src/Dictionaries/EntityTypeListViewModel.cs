/*
 * Administers the list of entity type dictionary entries. The base dictionary list gets its load,
 * reload and save operations here, each backed by the administration service. Each loaded
 * EntityType becomes an EntityTypeAdminViewModel. Unlike the custom field list, no item-open
 * navigation is added.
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
  public class EntityTypeListViewModel : DictionaryListViewModel<EntityTypeAdminViewModel, EntityType>
  {
    protected IAdministrationServiceAsync _adminService;
    protected IInfrastructureServiceAsync _infrastructureService;
    protected IModalDialogService _modalDialogService;

    public EntityTypeListViewModel(IAdministrationServiceAsync adminService
      , IInfrastructureServiceAsync infrastructureService
      , ViewModelContext context, AdministrationModuleViewModel navigationManager)
      : base(navigationManager, context)
    {
      _adminService = adminService;
      _infrastructureService = infrastructureService;
    }

    /// <summary>
    /// Hands both services to each row view model, in the order its constructor expects.
    /// </summary>
    protected override EntityTypeAdminViewModel BuildViewModel(EntityType model)
    {
      return new EntityTypeAdminViewModel(model, Context, _adminService, _infrastructureService);
    }

    protected override Operation<List<EntityType>> RefreshAllTask()
    {
      return new Operation<List<EntityType>>(
        "RefreshAllTask".Loc(),
        _adminService.RefreshAllEntityTypesAsync(),
        false);
    }

    protected override Operation<List<EntityType>> GetAllTask()
    {
      return new Operation<List<EntityType>>(
        "GetAllTask".Loc(),
        _adminService.GetAllEntityTypesAsync(),
        false);
    }

    /// <summary>
    /// Sends only the models that GetChangedModels reports, taken when this operation is built,
    /// because the service method is invoked right here.
    /// </summary>
    protected override Operation<List<EntityType>> SaveTask()
    {
      return new Operation<List<EntityType>>(
        "SaveTask".Loc(),
        _adminService.SaveEntityTypesAsync(GetChangedModels()),
        false);
    }
  }
}
