/*
 * A list screen for business units, built on the generic dictionary list base. The base calls
 * GetAllTask or RefreshAllTask to fetch entities, wraps each one with BuildViewModel, uses
 * CreateModel for new rows, and calls SaveTask to send edits. Opening a row shows
 * BusinessUnitDetailsView as a card through the administration navigation manager, with the chosen
 * row's view model attached.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.Common.Prism.Navigation;
using System.Collections.Generic;
using static Quirco.Common.Mvvm.Dialogs.IModalDialogService;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class BusinessUnitListViewModel : DictionaryListViewModel<BusinessUnitAdminViewModel, BusinessUnit>
    {
        /// <summary>
        /// Given to each row view model in BuildViewModel, so every row shares the same service
        /// instances.
        /// </summary>
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;
        protected override void CmdOpenItemExecute(BusinessUnitAdminViewModel viewModel)
        {
            // The lambda runs only when the command executes, so the intent captures the clicked
            // row's view model at that point.
            var cmd = new CardActivationDelegateCommand(NavigationManager, "--", () =>
            {
                return new CardActivationIntent(NavigationManager, "--", nameof(BusinessUnitDetailsView), viewModel);
            });
            // The command is run at once with a null parameter because the row is already captured
            // by the lambda.
            cmd.Execute(null);
        }

        /// <summary>
        /// An empty entity; its fields get their values once it is wrapped and edited.
        /// </summary>
        protected override BusinessUnit CreateModel()
        {
            return new BusinessUnit();
        }

        public BusinessUnitListViewModel(IAdministrationServiceAsync adminService
          , IInfrastructureServiceAsync infrastructureService
          , ViewModelContext context
          , AdministrationModuleViewModel navigationManager) : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override BusinessUnitAdminViewModel BuildViewModel(BusinessUnit model)
        {
            return new BusinessUnitAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<BusinessUnit>> RefreshAllTask()
        {
            // The service method is called while this method runs; the Operation only receives the
            // task it returns, together with a localized caption looked up by key.
            return new Operation<List<BusinessUnit>>(Loc("RefreshAllTask"), _adminService.RefreshAllBusinessUnitsAsync(), false);
        }

        protected override Operation<List<BusinessUnit>> GetAllTask()
        {
            return new Operation<List<BusinessUnit>>(Loc("GetAllTask"), _adminService.GetAllBusinessUnitsAsync(), false);
        }

        protected override Operation<List<BusinessUnit>> SaveTask()
        {
            // Only the models returned by GetChangedModels are sent, so rows that were not touched
            // are not saved.
            return new Operation<List<BusinessUnit>>(Loc("SaveTask"), _adminService.SaveBusinessUnitsAsync(GetChangedModels()), false);
        }
    }
}
