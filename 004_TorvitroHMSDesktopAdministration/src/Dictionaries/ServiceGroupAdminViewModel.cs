/*
 * Extends the service-group view model for the administration screens with two editable links on
 * the model: a department and a default folio pocket. The constructor attaches the infrastructure
 * service and stores the administration service before it calls UpdateModel with the same model
 * that it passed to the base.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Integration.Tarificator.Shared;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
  public class ServiceGroupAdminViewModel : ServiceGroupViewModel
  {

    protected IAdministrationServiceAsync AdministrationService;

    public long? DepartmentId
    {
      get { return Model.DepartmentId; }
      set
      {
        // An equal value returns early, so assigning the same id, or null over null, raises no
        // PropertyChanged.
        if (Model.DepartmentId == value)
          return;

        Model.DepartmentId = value;
        OnPropertyChanged("DepartmentId");
      }
    }

    /// <summary>
    /// The model field is DefaultFolioPocketId, but bindings and the change notification use the
    /// name StandardFolioPocketId.
    /// </summary>
    public long? StandardFolioPocketId
    {
      get
      {
        return Model.DefaultFolioPocketId;
      }
      set
      {
        if (Model.DefaultFolioPocketId == value)
          return;

        Model.DefaultFolioPocketId = value;
        OnPropertyChanged("StandardFolioPocketId");
      }
    }

    public ServiceGroupAdminViewModel(ServiceGroup model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
      : base(model, context)
    {
      // The infrastructure service is attached before UpdateModel runs.
      WithInfrastructureService(infrastructureService);
      AdministrationService = administrationService;

      UpdateModel(model);
    }
  }
}
