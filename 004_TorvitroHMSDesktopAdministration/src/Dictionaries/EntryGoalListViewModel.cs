/*
 * Supplies the administration list of EntryGoal entries by filling in the hooks of
 * DictionaryListViewModel. The base calls BuildViewModel to wrap each model in an
 * EntryGoalAdminViewModel. It asks for GetAllTask, RefreshAllTask or SaveTask when it needs to
 * load, reload or store data. Each hook wraps one administration service call in an Operation
 * whose caption is the key string passed through Loc().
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
    public class EntryGoalListViewModel : DictionaryListViewModel<EntryGoalAdminViewModel, EntryGoal>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        public EntryGoalListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override EntryGoalAdminViewModel BuildViewModel(EntryGoal model)
        {
            // Every row view model gets this list's Context and the same two services, so all rows
            // share them.
            return new EntryGoalAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<EntryGoal>> RefreshAllTask()
        {
            return new Operation<List<EntryGoal>>("RefreshAllTask".Loc(), _adminService.RefreshAllEntryGoalsAsync());
        }

        protected override Operation<List<EntryGoal>> GetAllTask()
        {
            return new Operation<List<EntryGoal>>("GetAllTask".Loc(), _adminService.GetAllEntryGoalsAsync());
        }

        protected override Operation<List<EntryGoal>> SaveTask()
        {
            // The service method and GetChangedModels both run as soon as SaveTask is called, not
            // when the Operation is used. The save therefore covers exactly the rows that are
            // changed at that moment.
            return new Operation<List<EntryGoal>>("SaveTask".Loc(), _adminService.SaveEntryGoalsAsync(GetChangedModels()));
        }
    }
}
