/*
 * Admin-side tag view model built on TagViewModel. It attaches the infrastructure service, keeps
 * the administration service, and only then calls UpdateModel with the tag passed to the base
 * constructor.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class TagAdminViewModel : TagViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public TagAdminViewModel(
            Tag model,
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
