/*
 * Supplies the data and parameters a printed invoice report is filled from, all read from one
 * invoice view model. Strict invoices use their transactions and other invoices use their items,
 * with deleted lines filtered out in both cases. GetReportData turns the lines into detail rows
 * through GetTransactionsDtos. GetFormParameters adds header fields, local-currency totals with
 * text forms from GetCurrencyString and, for strict invoices only, a split into revenue and
 * payment totals. Every key starts with the optional prefix.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Security;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.PrintableForm;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Reporting;
using Quirco.Common.Reporting.Stimulsoft;

namespace Torvitro.HMS.Desktop.Common.Accounting.Invoice
{
    public class PrintableInvoiceFormDto : PrintableFormDto
    {
        /// <summary>
        /// Read again on every call, so later changes to the view model show up in later output.
        /// </summary>
        private readonly InvoiceViewModel _invoice;
        /// <summary>
        /// A null prefix leaves keys bare, because string concatenation treats null as empty; a
        /// prefix of "A" gives "AInvoiceId".
        /// </summary>
        private readonly string _prefix;

        public PrintableInvoiceFormDto(PrintableFormViewModel printableFormViewModel, ViewModelContext context, IReportFactory reportFactory, InvoiceViewModel invoice, string prefix = null)
            : base(printableFormViewModel, context, reportFactory)
        {
            _invoice = invoice;
            _prefix = prefix;
        }

        public override Dictionary<string, object> GetReportData()
        {
            // The list is built once, so the count and the detail rows come from the same
            // snapshot. The dictionary holds GetTransactionsDtos' lazy iterator, which runs only
            // when enumerated. The count covers top-level lines, not member rows: two lines, one
            // of them grouping three members, give a count of 2 but 5 rows.
            var trans = _invoice.Model.Strict ? _invoice.Transactions.Where(t => !t.IsDeleted).ToList() : _invoice.Items.Where(i => !i.IsDeleted).ToList();

            var dto = new Dictionary<string, object>
            {
                {
                    _prefix + "PrintableDetailedTransactionDto",
                    GetTransactionsDtos(trans)
                },
                {
                    _prefix + "PrintableDetailedTransactionsCount", trans.Count
                }
            };
            return dto;
        }

        /// <summary>
        /// Formats the amount with the current property's local-currency name forms and
        /// exchange-unit name forms; the decimal is converted to double first.
        /// </summary>
        private string GetCurrencyString(decimal amount)
        {
            var currency = Context.CurrentProperty.LocalCurrency;
            return RusCurrency.FormatNumber((double)amount, true, currency.NameOne, currency.NameTwo, currency.NameMany, currency.ExchangeUnitNameOne, currency.ExchangeUnitNameTwo, currency.ExchangeUnitNameMany);
        }

        public override Dictionary<string, object> GetFormParameters()
        {
            var dto = new Dictionary<string, object>
            {
                {
                    _prefix + "InvoiceId",  _invoice.Id
                },
                {
                    _prefix + "InvoiceDateFrom",  _invoice.DateRange.DateTimeFrom
                },
                {
                    _prefix + "InvoiceDateTo",  _invoice.DateRange.DateTimeTo
                },
                {
                    _prefix + "InvoiceGenericNo",  _invoice.GenericNo
                },
                {
                    _prefix + "GenericNo",  _invoice.GenericNo
                },
                {
                    _prefix + "CreatedDate", _invoice.Model.CreatedDate
                }
            };

            // These are added through the indexer after the initializer; each key is distinct, so
            // nothing earlier is overwritten.
            var invoiceType = _invoice.InvoiceType;
            dto[_prefix + "InvoiceTypeCode"] = invoiceType.Code;
            dto[_prefix + "InvoiceTypeName"] = invoiceType.Name;
            dto[_prefix + "InvoiceStatusCode"] = _invoice.Status.Code;
            dto[_prefix + "InvoiceStatusName"] = _invoice.Status.Name;

            dto[_prefix + "FolioCurrencyExchangeDate"] = _invoice.Folio.CurrencyExchangeDate;

            // ReSharper disable once SimplifyLinqExpression
            var tran = _invoice.Model.Strict ? _invoice.Transactions?.Where(t => !t.IsDeleted) : _invoice.Items?.Where(t => !t.IsDeleted);

            var totalLocalCurrencyAmount = 0m;
            if (tran.Any())
            {
                totalLocalCurrencyAmount = tran.Sum(a => a.LocalCurrencyAmount);
            }
            dto[_prefix + "InvoiceTotalLocalCurrencyAmount"] = totalLocalCurrencyAmount;
            dto[_prefix + "InvoiceTotalLocalCurrencyAmountString"] = GetCurrencyString(totalLocalCurrencyAmount);
            // The tax total sums each line's Model.IncludedTaxAmount, and is zero when no lines
            // remain.
            if (tran.Any())
            {
                dto[_prefix + "InvoiceTotalIncludedTaxAmount"] =
                    tran.Sum(a => a.Model.IncludedTaxAmount);
            }
            else
            {
                dto[_prefix + "InvoiceTotalIncludedTaxAmount"] = decimal.Zero;
            }
            // The revenue and payment keys exist only for strict invoices. Revenue lines of 100
            // and 50 plus one non-revenue line of 30 give a revenue total of 150, a payment total
            // of 30 and an overall total of 180.
            if (_invoice.Model.Strict)
            {
                var revenues = tran.Where(a => a.IsRevenue).ToList();
                var totLocalCurrencyAmountRev = 0m;
                if (revenues.Any())
                {
                    totLocalCurrencyAmountRev = revenues.Sum(a => a.LocalCurrencyAmount);
                }
                dto[_prefix + "InvoiceTotalLocalCurrencyAmountRevenue"] = totLocalCurrencyAmountRev;
                dto[_prefix + "InvoiceTotalLocalCurrencyAmountRevenueString"] = GetCurrencyString(totLocalCurrencyAmountRev);
                var payments = tran.Where(a => !a.IsRevenue).ToList();
                if (payments.Any())
                {
                    dto[_prefix + "InvoiceTotalLocalCurrencyAmountPayment"] =
                        payments.Sum(a => a.LocalCurrencyAmount);
                }
                else
                {
                    dto[_prefix + "InvoiceTotalLocalCurrencyAmountPayment"] = decimal.Zero;
                }
            }

            // Mails the PDF to the folio owner's address with the current user as sender. This
            // depends on the thread principal being a TorvitroPrincipal, otherwise the cast
            // throws.
            EmailReportParameters.SetEmailReportParameters(dto, _invoice.Folio.Owner.GetRecipientEmail(), PrintableFormViewModel.Name, _invoice.GenericNo + " " + PrintableFormViewModel.Name + ".pdf", ((QuircoPrincipal)((TorvitroPrincipal)System.Threading.Thread.CurrentPrincipal)).User.Email);

            return dto;
        }

        /// <summary>
        /// A null list yields nothing. Members of a group are emitted as they are, without
        /// expanding any groups they hold themselves.
        /// </summary>
        public static IEnumerable<PrintableDetailedTransactionDto> GetTransactionsDtos(IEnumerable<TransactionViewModel> tranList)
        {
            if (tranList == null) yield break;
            foreach (var tran in tranList)
            {
                var dto = new PrintableDetailedTransactionDto(tran);
                // A line with group members becomes a header row followed by one row per member,
                // in the group's order.
                if (tran.TransactionsInGroup != null && tran.TransactionsInGroup.Count > 0)
                {
                    // The header's amount, per-one amount and tax are cleared, so figures appear
                    // only on the member rows.
                    dto.LocalCurrencyAmount = null;
                    dto.LocalCurrencyAmountPerOne = null;
                    dto.IncludedTaxAmount = null;
                    yield return dto;
                    foreach (var grTran in tran.TransactionsInGroup)
                    {
                        yield return new PrintableDetailedTransactionDto(grTran);
                    }
                }
                else yield return dto;
            }
        }
    }
}
