/*
 * Event data that carries one invoice view model, fixed at construction, to handlers reacting to
 * an invoice being selected.
 */
using System;

namespace Torvitro.HMS.Desktop.Common.Accounting.Invoice
{
    public class InvoiceSelectionEventArgs : EventArgs
    {
        private readonly InvoiceViewModel _invoice;

        public InvoiceViewModel Invoice
        {
            get { return _invoice; }
        }

        public InvoiceSelectionEventArgs(InvoiceViewModel invoice)
        {
            _invoice = invoice;
        }
    }
}
