using Torvitro.HMS.Desktop.Common.Accounting.Invoice;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    /// <summary>
    /// One folio transaction as a grid row.
    /// </summary>
    public class TransactionViewModel : ContextAwareViewModel<Transaction>
    {
        public TransactionViewModel(FolioPocketViewModel pocket, Transaction model, ViewModelContext context, InvoiceViewModel invoice = null)
            : base(context)
        {
            FolioPocket = pocket;
            Invoice = invoice;
            UpdateModel(model);
        }

        public TransactionViewModel(long taxSchemaId, Transaction model, ViewModelContext context, InvoiceViewModel invoice)
            : base(context)
        {
            Invoice = invoice;
            UpdateModel(model);
        }

        public FolioPocketViewModel FolioPocket { get; }

        public InvoiceViewModel Invoice { get; }
    }
}
