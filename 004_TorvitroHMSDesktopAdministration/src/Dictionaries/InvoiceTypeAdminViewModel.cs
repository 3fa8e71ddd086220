/*
 * Wraps one InvoiceType for administration. Unlike the other dictionary admin view models shown,
 * it supplies its own save operation, which stores just this entry through the administration
 * service. It also makes sure TransactionCodes is a list before the base handles a model update.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class InvoiceTypeAdminViewModel : InvoiceTypeViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        protected override Operation<InvoiceType> GetSaveOperation(NotificationContainer container)
        {
            // The Task is created but not started, so SaveInvoiceTypes runs only when something
            // starts it. The model is sent as a one-element array. FirstOrDefault returns the
            // first saved entry, or null if the service returns none.
            return new Operation<InvoiceType>(
                   "Saving".Loc(),
                   new Task<InvoiceType>(() => AdministrationService
                       .SaveInvoiceTypes(new[] { Model })
                       .FirstOrDefault())
               );
        }

        protected override void OnModelUpdated()
        {
            // A null TransactionCodes is replaced with an empty list before base.OnModelUpdated
            // runs, so the base step sees a list rather than null.
            if (Model.TransactionCodes == null) Model.TransactionCodes = new List<InvoiceTypeTransactionCode>();
            base.OnModelUpdated();
        }

        public InvoiceTypeAdminViewModel(InvoiceType model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            WithInfrastructureService(infrastructureService);

            AdministrationService = administrationService;
            UpdateModel(model);
        }
    }
}
