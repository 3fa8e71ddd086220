/*
 * Produces the data for a printed booking folio: the base report data plus a list of printable
 * transaction rows under the key "PrintableTransactionDto". Rows are built lazily from the given
 * transactions, each tagged with the main guest's language code. When the print dialog asks for
 * group contents, each group becomes a header row followed by its member rows.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.BookingModule.Booking.PrintableForms;
using Torvitro.HMS.Desktop.Common.Accounting.Dialogs;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Reporting;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Folio
{
    public class BookingFolioFormDto : BookingPrintableFormDto
    {
        /// <summary>
        /// Besides feeding the selected form and pockets to the base constructor, it supplies the
        /// group-expansion flag checked for each transaction.
        /// </summary>
        protected readonly PrintFolioDialogViewModel _printDialog;
        private readonly BookingFolioViewModel _bookingFolio;
        protected readonly List<TransactionViewModel> _transactions;

        public BookingFolioFormDto(PrintFolioDialogViewModel printDialog, BookingFolioViewModel bookingFolio, ViewModelContext context, IReportFactory reportFactory, List<TransactionViewModel> transactions)
            :base(printDialog.SelectedPrintableFormViewModel, context, reportFactory, bookingFolio.Booking, printDialog.SelectedPockets)
        {
            _printDialog = printDialog;
            _bookingFolio = bookingFolio;
            _transactions = transactions;
        }

        public override Dictionary<string, object> GetReportData()
        {
            // Extends the base data rather than replacing it; an existing entry under the same key
            // would be overwritten.
            var dictionary = base.GetReportData();

            // ToList runs the lazy iterator once here, so the report receives a fixed list.
            dictionary["PrintableTransactionDto"] = PrepareTransactions2Print(_transactions).ToList();

            return dictionary;
        }

        protected virtual IEnumerable<PrintableTransactionDto> PrepareTransactions2Print(IEnumerable<TransactionViewModel> tranList)
        {
            foreach (var tran in tranList)
            {
                // The null-conditional chain passes a null language code when the folio, booking,
                // main guest or language is missing.
                var printable = new PrintableTransactionDto(tran, _bookingFolio?.Booking?.MainGuest?.Language?.Code);

                // Example: a group of three with the flag on yields four rows, the header and then
                // three members; an empty or null group, or the flag off, yields only the single
                // row.
                if (_printDialog.IncludeGroupTransactionContents && tran.TransactionsInGroup != null && tran.TransactionsInGroup.Count > 0)
                {
                    //элемент, представляющий группу, выводится перед транзакциями группы
                    printable.LocalCurrencyAmount = null;  //в транзакции, представляющей группу, заполнять итоги не имеет смысла
                    printable.LocalCurrencyAmountPerOne = null;
                    printable.Amount = 0.0m;
                    printable.TaxAmount = null;
                    yield return printable;

                    foreach (var tranItem in tran.TransactionsInGroup)
                        yield return new PrintableTransactionDto(tranItem, _bookingFolio?.Booking?.MainGuest?.Language?.Code);
                }
                else
                    yield return printable;
            }
        }
    }
}
