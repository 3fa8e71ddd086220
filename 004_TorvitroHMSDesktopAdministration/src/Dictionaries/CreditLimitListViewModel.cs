/*
 * A list screen for credit limits. The dictionary list base loads entities through GetAllTask or
 * RefreshAllTask, wraps each in a CreditLimitAdminViewModel through BuildViewModel, and saves
 * changed rows through SaveTask. Opening a row shows its view model in the CreditLimitDetailsView
 * card, where the pocket limits are edited.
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
    public class CreditLimitListViewModel : DictionaryListViewModel<CreditLimitAdminViewModel, CreditLimit>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        /// <summary>
        /// The card is resolved by the view's type name, and the clicked row's view model goes with
        /// the intent.
        /// </summary>
        protected override void CmdOpenItemExecute(CreditLimitAdminViewModel viewModel)
        {
            var cmd = new CardActivationDelegateCommand(NavigationManager, "--", () =>
            {
                return new CardActivationIntent(NavigationManager, "--", nameof(CreditLimitDetailsView), viewModel);
            });
            // Run at once with a null parameter, because the lambda already holds the row.
            cmd.Execute(null);
        }
        public CreditLimitListViewModel(IAdministrationServiceAsync adminService
            , IInfrastructureServiceAsync infrastructureService
            , ViewModelContext context
            , AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        /// <summary>
        /// Each row gets the administration service, which it uses later for its own save
        /// operation.
        /// </summary>
        protected override CreditLimitAdminViewModel BuildViewModel(CreditLimit model)
        {
            return new CreditLimitAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<CreditLimit>> RefreshAllTask()
        {
            // The service call starts when the base asks for this task; the caption comes from the
            // localizer by key.
            return new Operation<List<CreditLimit>>(Loc("RefreshAllTask"), _adminService.RefreshAllCreditLimitsAsync(), false);
        }
        protected override Operation<List<CreditLimit>> GetAllTask()
        {
            return new Operation<List<CreditLimit>>(Loc("GetAllTask"), _adminService.GetAllCreditLimitsAsync(), false);
        }
        protected override Operation<List<CreditLimit>> SaveTask()
        {
            // Only models that GetChangedModels reports are sent to the service in one batch.
            return new Operation<List<CreditLimit>>(Loc("SaveTask"), _adminService.SaveCreditLimitsAsync(GetChangedModels()), false);
        }

    }
}
