/*
 * Adds nothing to PrintableProfileTransactionDto and builds the same printable snapshot from a
 * transaction view model.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public class PrintableDetailedTransactionDto : PrintableProfileTransactionDto
    {
        public PrintableDetailedTransactionDto(TransactionViewModel transactionViewModel) 
            : base(transactionViewModel)
        {
        }
    }
}
