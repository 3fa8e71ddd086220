/*
 * Searchable list of invoice summaries driven by its base collection class. GetAllTask asks the
 * folio service for invoices matching the current filter model, BuildViewModel wraps each returned
 * InvoiceDto, and CreateModel supplies empty DTOs.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.Desktop.Common.Accounting.Invoice;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.Invoices
{
    public class InvoicesViewModel : SearchableListViewModelCollection<InvoiceDtoViewModel, InvoiceDto, InvoiceFilterViewModel>, IHasIcon
    {
        private readonly IFolioServiceAsync _contextFolioService;

        public string Icon { get; } = "\uF016";

        protected override InvoiceDtoViewModel BuildViewModel(InvoiceDto model)
        {
            return new InvoiceDtoViewModel(model, Context);
        }

        protected override InvoiceDto CreateModel()
        {
            return new InvoiceDto();
        }

        protected override Operation<List<InvoiceDto>> GetAllTask()
        {
            // The service call is started and the filter model captured when this operation is
            // built, so each load uses the filter state at that moment.
            return new Operation<List<InvoiceDto>>(
                   "Load documents".Loc(),
                   _contextFolioService.GetInvoicesAsync(Filter.Model), false);
        }

        /// <summary>
        /// forceModelReloadOnActivation defaults to false and is passed straight to the base.
        /// </summary>
        public InvoicesViewModel(
            ViewModelContext context, 
            IFolioServiceAsync contextFolioService,
            InvoiceFilterViewModel filter, bool forceModelReloadOnActivation = false)
            :base(context, filter, forceModelReloadOnActivation)
        {
            // Stored after the base constructor runs, so GetAllTask can use it only after
            // construction completes.
            _contextFolioService = contextFolioService;
        }
    }
}
