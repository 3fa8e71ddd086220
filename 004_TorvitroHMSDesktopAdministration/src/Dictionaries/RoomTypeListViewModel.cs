/*
 * Overrides the dictionary list base so that the room-type list loads, reloads and saves room
 * types through the administration service, and shows each one through a RoomTypeAdminViewModel.
 * Opening a row navigates to a details card through the module's navigation manager and passes
 * that row's view model along.
 */
using System.Collections.Generic;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.WPF.Controls;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.BL.Contracts.Async;
using Quirco.Common.Prism.Navigation.Base;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{

  public class RoomTypeListViewModel : DictionaryListViewModel<RoomTypeAdminViewModel, RoomType>
  {
    #region Members

    protected IAdministrationServiceAsync _adminService;
    protected IInfrastructureServiceAsync _infrastructureService;
    protected IModalDialogService _modalDialogService;

    #endregion

    #region Constructors

    /// <summary>
    /// The navigation manager and context go to the base class. Only the two services are kept
    /// here, for building row view models and the three operations.
    /// </summary>
    public RoomTypeListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager)
      : base(navigationManager, context)
    {
      _adminService = adminService;
      _infrastructureService = infrastructureService;
    }

    #endregion

    #region Overrides
    protected override void CmdOpenItemExecute(RoomTypeAdminViewModel viewModel)
    {
      // The command is built and executed at once. Its intent factory hands the clicked view model
      // to the card named after RoomTypeDetailsView.
      var command = new CardActivationDelegateCommand(
                NavigationManager,
                "--",
                () => new CardActivationIntent(NavigationManager, "--",
                                                typeof(RoomTypeDetailsView).Name,
                                                viewModel));
      command.Execute(null);
    }


    protected override RoomTypeAdminViewModel BuildViewModel(RoomType model)
    {
      // Every row view model gets the shared context and both services, so it needs no lookups of
      // its own.
      return new RoomTypeAdminViewModel(model, Context, _adminService, _infrastructureService);
    }

    #endregion

    protected override Operation<List<RoomType>> RefreshAllTask()
    {
      // RefreshAllTask and GetAllTask differ only in which service call they wrap. The title is a
      // localized key.
      return new Operation<List<RoomType>>(Loc("RefreshAllTask"), _adminService.RefreshAllRoomTypesAsync(), false);
    }

    protected override Operation<List<RoomType>> GetAllTask()
    {
      return new Operation<List<RoomType>>(Loc("GetAllTask"), _adminService.GetAllRoomTypesAsync(), false);
    }

    protected override Operation<List<RoomType>> SaveTask()
    {
      // Only what GetChangedModels returns is sent, so rows that were not edited are left out of
      // the save.
      return new Operation<List<RoomType>>(Loc("SaveTask"), _adminService.SaveRoomTypesAsync(GetChangedModels()), false);
    }
  }

}
