/*
 * Base report data object for profile printable forms. It adds the profile's transactions to the
 * data from FolioOwnerPrintableFormDto under the key "PrintableProfileTransactionDto", turning
 * each transaction view model into a printable row. When group printing is on, grouped
 * transactions expand into a header row followed by their members.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.PrintableForm;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Reporting;

namespace Torvitro.HMS.Desktop.ClientsModule.Common
{
    /// <summary>
    /// Объект печатной формы профиля
    /// </summary>
    public abstract class ProfilePrintableFormDto : FolioOwnerPrintableFormDto
    {
        private readonly IEnumerable<TransactionViewModel> _transactionsToPrint;
        /// <summary>
        /// Whether grouped transactions print as a header row plus member rows; set once in the
        /// constructor.
        /// </summary>
        protected readonly bool PrintGroupContents;

        protected ProfilePrintableFormDto(PrintableFormViewModel printableFormViewModel, ViewModelContext context,
            IReportFactory reportFactory, IFolioOwnerViewModel<FolioViewModel> iHasFolioViewModel,
            IEnumerable<TransactionViewModel> transactionsToPrint, IHasCustomFieldValueCollection iHasCustomFieldValueCollection,
            bool printGroupContents, ObservableCollection<FolioPocketViewModel> selectedPockets)
            : base(
                printableFormViewModel, context, reportFactory, iHasCustomFieldValueCollection, iHasFolioViewModel,
                selectedPockets)
        {
            _transactionsToPrint = transactionsToPrint;
            PrintGroupContents = printGroupContents;
        }


        public override Dictionary<string, object> GetReportData()
        {
            var dic = base.GetReportData();
            // ToList runs the lazy ToDtos iterator at this point, so the report receives a fixed
            // list.
            dic["PrintableProfileTransactionDto"] = ToDtos(_transactionsToPrint).ToList();
            return dic;
        }

        /// <summary>
        /// A null list yields no rows. With group printing on, a transaction with two grouped
        /// members yields three rows: first its own row with local currency amount, amount per one
        /// and included tax cleared to null, then one row per member. With group printing off, or
        /// with no members, each transaction yields one row.
        /// </summary>
        public virtual IEnumerable<PrintableProfileTransactionDto> ToDtos(IEnumerable<TransactionViewModel> tranList)
        {
            if (tranList == null) yield break;
            foreach (var tran in tranList)
            {
                var dto = new PrintableProfileTransactionDto(tran);
                if ((PrintGroupContents) && (tran.TransactionsInGroup != null) && (tran.TransactionsInGroup.Count > 0))
                {
                    dto.LocalCurrencyAmount = null;
                    dto.LocalCurrencyAmountPerOne = null;
                    dto.IncludedTaxAmount = null;
                    yield return dto;
                    foreach (var include in tran.TransactionsInGroup)
                    {
                        yield return new PrintableProfileTransactionDto(include);
                    }
                }
                else
                {
                    yield return dto;
                }
            }
        }
    }
}
