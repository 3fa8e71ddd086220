/*
 * Prism pub-sub event carrying a decimal amount; this code's subscriber ignores it.
 */
using Prism.Events;

namespace Torvitro.HMS.Desktop.Common.Accounting.Invoice.Events
{
    public class InvoiceAmountChangedEvent : PubSubEvent<decimal>
    {
    }
}
