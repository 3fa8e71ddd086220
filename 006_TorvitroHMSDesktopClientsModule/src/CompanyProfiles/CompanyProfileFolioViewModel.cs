/*
 * Specialises the generic profile folio view model for company profiles and supplies the company
 * folio form type and the factories taken from the module context. One method builds the printable
 * form used when printing folio transactions, based on the options chosen in the print dialog.
 * Another builds a composite form for printing an invoice, which bundles the invoice, its base
 * invoice when present, and the company folio. Both attach a print log request built from the
 * owning profile.
 */
using Torvitro.HMS.Desktop.ClientsModule.Common;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles.PrintableForms;
using Torvitro.HMS.Desktop.Common.Accounting.Dialogs;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Invoice;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.PrintableForm;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles
{
    public class CompanyProfileFolioViewModel : ProfileFolioViewModel<CompanyProfileViewModel, CompanyProfile>
    {
        public CompanyProfileFolioViewModel(CompanyProfileViewModel owner, Folio model, ClientsModuleViewModelContext context)
            : base(owner, model, context, PrintableFormDtoType.CompanyProfileFolio, context.ReportFactory,
                   context.PaymentProcessorFactory)
        {
        }

        /// <summary>
        /// Builds the folio printout for the selected form, using only the transactions passed in,
        /// with the group-content and pocket options taken from the dialog.
        /// </summary>
        protected override PrintableFormDto CreatePrintableForm(PrintFolioDialogViewModel printDialog,
                                                                List<TransactionViewModel> transactionsToPrint)
        {
            var printableForm = new CompanyProfilePrintableFormDto(printDialog.SelectedPrintableFormViewModel, Context,
                                                                   Context.ReportFactory, Owner, transactionsToPrint,
                                                                   printDialog.IncludeGroupTransactionContents, printDialog.SelectedPockets);
            // The log request is produced by the form itself from the owning profile, so it can
            // only be set once the form has been constructed.
            printableForm.PrintFormRequest = printableForm.PrintFormLogRequest(Owner);
            return printableForm;
        }

        public override PrintableFormDto GetInvoicePrintingForm(PrintableFormViewModel printableForm, InvoiceViewModel invoiceViewModel)
        {
            var invoicePrintableForm = new PrintableInvoiceFormDto(printableForm, Context, ReportFactory, invoiceViewModel, null);
            // Unlike dialog printing, this uses the folio's full Transactions list, includes group
            // transaction contents, and passes no pocket selection.
            var folioPrintableForm = new CompanyProfilePrintableFormDto(printableForm, Context, ReportFactory, Owner, Transactions, true, null);
            var compositePrintableForm = new CompositePrintableForm(printableForm, Context, ReportFactory);
            // Forms are added in this order: the invoice, the base invoice when it exists
            // (labelled "Base"), and then the folio.
            compositePrintableForm.Forms.Add(invoicePrintableForm);
            if (invoiceViewModel.BaseInvoice != null)
            {
                compositePrintableForm.Forms.Add(new PrintableInvoiceFormDto(printableForm, Context, ReportFactory, invoiceViewModel.BaseInvoice, "Base"));
            }
            compositePrintableForm.Forms.Add(folioPrintableForm);
            // The log request is attached to the composite as a whole, not to each inner form.
            compositePrintableForm.PrintFormRequest = compositePrintableForm.PrintFormLogRequest(Owner);
            return compositePrintableForm;
        }
    }
}
