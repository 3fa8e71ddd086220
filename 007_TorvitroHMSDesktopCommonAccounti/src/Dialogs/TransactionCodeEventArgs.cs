/*
 * Carries a transaction code view model as event data; the property is settable, so handlers can
 * replace it after construction.
 */
using System;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
    public class TransactionCodeEventArgs : EventArgs
    {
        public TransactionCodeEventArgs(TransactionCodeViewModel transactionCode)
        {
            TransactionCode = transactionCode;
        }

        public TransactionCodeViewModel TransactionCode { get; set; }
    }
}
