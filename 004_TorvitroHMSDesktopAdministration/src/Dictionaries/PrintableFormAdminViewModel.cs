/*
 * Wraps a PrintableForm in the shared printable-form view model for the administration module and
 * attaches the administration and infrastructure services it is constructed with.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Operations;


namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class PrintableFormAdminViewModel
        : PrintableFormViewModel
    {
        #region Services        

        protected IAdministrationServiceAsync AdministrationService;
        #endregion

        #region Constructors

        public PrintableFormAdminViewModel(PrintableForm model, ViewModelContext context,
            IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService) : base(model, context)
        {
            WithInfrastructureService(infrastructureService);
            this.AdministrationService = administrationService;


            // UpdateModel runs last, after both services are attached, so anything it triggers
            // already sees them set.
            UpdateModel(model);
        }

        #endregion     
    }
}
