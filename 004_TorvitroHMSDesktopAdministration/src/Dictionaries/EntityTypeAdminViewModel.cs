/*
 * Administration-side view model for one entity type entry that also holds the administration and
 * infrastructure services.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
  public class EntityTypeAdminViewModel : EntityTypeViewModel
  {
    protected IAdministrationServiceAsync AdministrationService;

    public EntityTypeAdminViewModel(EntityType model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
      : base(model, context)
    {
      // The infrastructure service is attached before UpdateModel runs again with the same model,
      // so it is already in place during that call.
      WithInfrastructureService(infrastructureService);
      AdministrationService = administrationService;
      UpdateModel(model);
    }

  }
}
