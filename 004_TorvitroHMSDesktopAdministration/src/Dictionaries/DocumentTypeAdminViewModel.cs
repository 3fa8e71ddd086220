/*
 * Row view model for one document type in administration, adding an administration service to
 * DocumentTypeViewModel. In the constructor both services are assigned before UpdateModel is
 * called with the model already passed to the base, so UpdateModel runs with them set.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class DocumentTypeAdminViewModel : DocumentTypeViewModel
    {
        #region properties

        protected IAdministrationServiceAsync AdministrationService;

        #endregion properties

        #region constructors

        public DocumentTypeAdminViewModel(DocumentType model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            this.WithInfrastructureService(infrastructureService);
            this.AdministrationService = administrationService;
            this.UpdateModel(model);
        }

        #endregion constructors
    }
}
