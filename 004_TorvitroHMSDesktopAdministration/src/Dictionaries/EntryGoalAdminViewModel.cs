/*
 * Wraps one EntryGoal dictionary entry for the administration screens by adding the administration
 * and infrastructure services to the shared EntryGoalViewModel. EntryGoalListViewModel creates one
 * of these for each loaded model through BuildViewModel.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class EntryGoalAdminViewModel : EntryGoalViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public EntryGoalAdminViewModel(EntryGoal model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
			
			WithInfrastructureService(infrastructureService);

            AdministrationService = administrationService;
            // This call comes last, after both services are attached, so whatever UpdateModel
            // triggers can already reach them.
            UpdateModel(model);
        }

    }
}
