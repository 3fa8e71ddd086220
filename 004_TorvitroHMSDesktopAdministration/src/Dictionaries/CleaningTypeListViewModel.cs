/*
 * A list screen for cleaning types. The generic dictionary list base loads entities through
 * GetAllTask or RefreshAllTask, wraps each in a CleaningTypeAdminViewModel, and saves edits
 * through SaveTask. Opening a row shows it in the CleaningTypeDetailsView card. This class does
 * not override CreateModel, so it keeps whatever the base provides for new rows.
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
    public class CleaningTypeListViewModel : DictionaryListViewModel<CleaningTypeAdminViewModel, CleaningType>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;
        /// <summary>
        /// The delegate creates the intent only when the command runs. It names the details view
        /// and passes the selected row as its view model.
        /// </summary>
        protected override void CmdOpenItemExecute(CleaningTypeAdminViewModel viewModel)
        {

            var cmd = new CardActivationDelegateCommand(NavigationManager, "--", () =>
            {
                return new CardActivationIntent(NavigationManager, "--", nameof(CleaningTypeDetailsView), viewModel);
            });
            cmd.Execute(null);
        }
        public CleaningTypeListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager)
          : base(navigationManager, context)
        {
            this._adminService = adminService;
            this._infrastructureService = infrastructureService;
        }

        /// <summary>
        /// Each row gets the shared context and both services, so it can later run its own
        /// operations.
        /// </summary>
        protected override CleaningTypeAdminViewModel BuildViewModel(CleaningType model)
        {
            return new CleaningTypeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<CleaningType>> RefreshAllTask()
        {
            // The async service call starts when this method runs; the Operation wraps the task
            // that comes back and shows a caption looked up by key.
            return new Operation<List<CleaningType>>(Loc("RefreshAllTask"), _adminService.RefreshAllCleaningTypesAsync(), false);
        }
        protected override Operation<List<CleaningType>> GetAllTask()
        {
            return new Operation<List<CleaningType>>(Loc("GetAllTask"), _adminService.GetAllCleaningTypesAsync(), false);
        }
        protected override Operation<List<CleaningType>> SaveTask()
        {
            // GetChangedModels limits the save to edited or added rows.
            return new Operation<List<CleaningType>>(Loc("SaveTask"), _adminService.SaveCleaningTypesAsync(GetChangedModels()), false);
        }
    }
}
