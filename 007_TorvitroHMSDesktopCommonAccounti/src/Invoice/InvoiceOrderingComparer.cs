/*
 * Sorts invoice view models by model Id in descending order, placing nulls first.
 */
using System;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.Common.Accounting.Invoice
{
    public class InvoiceOrderingComparer : IComparer<InvoiceViewModel>
    {
        public int Compare(InvoiceViewModel x, InvoiceViewModel y)
        {
            if (x == null)
                return y == null ? 0 : -1;
            // Negating sorts descending: Ids 5 and 9 give 1, so 9 precedes 5.
            return y == null ? 1 : -x.Model.Id.CompareTo(y.Model.Id);
        }
    }
}
