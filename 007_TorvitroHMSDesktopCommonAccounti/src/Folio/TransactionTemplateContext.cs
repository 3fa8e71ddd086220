/*
 * Holds the transaction view model that a template is rendered for, fixed at construction.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public class TransactionTemplateContext
    {
        public TransactionViewModel Transaction { get; }

        public TransactionTemplateContext(TransactionViewModel transaction)
        {
            Transaction = transaction;
        }
    }
}
