/*
 * Admin-side tag group view model that adds the administration service and replaces the save step.
 * The group is saved through the service's synchronous SaveTagGroups, and the first group it
 * returns becomes the operation's result.
 */
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class TagGroupAdminViewModel : TagGroupViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        /// <summary>
        /// The model is sent as a one-element array, and FirstOrDefault yields null if nothing
        /// comes back. The Task is only constructed here, not started.
        /// </summary>
        protected override Operation<TagGroup> GetSaveOperation(NotificationContainer container)
        {
            return new Operation<TagGroup>("Saving".Loc(), new System.Threading.Tasks.Task<TagGroup>(() => AdministrationService.SaveTagGroups(new Entities.Dictionaries.TagGroup[] { Model }).FirstOrDefault()));
        }
        public TagGroupAdminViewModel(
            TagGroup model,
            ViewModelContext context,
            IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            UpdateModel(model);
        }
    }
}
