/*
 * Administers the list of custom field dictionary entries. The base dictionary list asks this
 * class for its load, reload and save operations, each backed by the administration service. Each
 * loaded CustomField is wrapped in a CustomFieldAdminViewModel. Opening an item also navigates to
 * a details card for that item.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
  public class CustomFieldListViewModel : DictionaryListViewModel<CustomFieldAdminViewModel, CustomField>
  {
    protected IAdministrationServiceAsync _adminService;
    protected IInfrastructureServiceAsync _infrastructureService;
    protected IModalDialogService _modalDialogService;

    /// <summary>
    /// Runs the base open behaviour first. It then builds a card activation command on the spot and
    /// executes it, so the CustomFieldDetailsView card opens with the selected view model as its
    /// parameter.
    /// </summary>
    protected override void CmdOpenItemExecute(CustomFieldAdminViewModel viewModel)
    {
      base.CmdOpenItemExecute(viewModel);
      new CardActivationDelegateCommand(
        NavigationManager,
        "--",
        () => new CardActivationIntent(NavigationManager, "--", "CustomFieldDetailsView", (object) viewModel)).Execute(
          null);
    }

    public CustomFieldListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager)
      : base(navigationManager, context)
    {
      _adminService = adminService;
      _infrastructureService = infrastructureService;
    }

    /// <summary>
    /// Each row view model receives both services so that it can work with them itself.
    /// </summary>
    protected override CustomFieldAdminViewModel BuildViewModel(CustomField model)
    {
      return new CustomFieldAdminViewModel(model, Context, _adminService, _infrastructureService);
    }

    protected override Operation<List<CustomField>> RefreshAllTask()
    {
      return new Operation<List<CustomField>>(
        "RefreshAllTask".Loc(),
        _adminService.RefreshAllCustomFieldsAsync(),
        false);
    }

	protected override Operation<List<CustomField>> GetAllTask()
    {
      return new Operation<List<CustomField>>(
        "GetAllTask".Loc(),
        _adminService.GetAllCustomFieldsAsync(),
        false);
    }

    /// <summary>
    /// Sends only the models that GetChangedModels reports, not the whole list. The service method
    /// is invoked as soon as this operation is built, so the change set is taken at that moment.
    /// </summary>
    protected override Operation<List<CustomField>> SaveTask()
    {
      return new Operation<List<CustomField>>(
        "SaveTask".Loc(),
        _adminService.SaveCustomFieldsAsync(GetChangedModels()),
        false);
    }
  }
}
