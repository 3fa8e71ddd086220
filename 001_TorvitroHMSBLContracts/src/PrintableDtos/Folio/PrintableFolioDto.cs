/*
 * Carries the printable view of a single folio: its number, balance, currency, revenue and tax
 * totals, and the mapped transactions, invoices, services and contracts. The generic Map creates
 * any subclass with a parameterless constructor and fills it. This lets MultiPrintableFolioDto
 * reuse the same initialization before it overrides the totals.
 */
using System.Linq;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Invoice;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Service;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Folio
{
    public class PrintableFolioDto
    {
        public string GenericNo { get; set; }
        public decimal LocalCurrencyBalance { get; set; }
        public string LocalCurrencyNlsCode { get; set; }
        public decimal RevenueSum { get; set; }
        public decimal RevenueSumBeforeDiscount { get; set; }
        public decimal RevenueSumWithoutTaxes { get; set; }
        public string TaxSchemaCode { get; set; }
        public string TaxSchemaName { get; set; }
        /// <summary>
        /// This is derived rather than stored, so it follows whatever RevenueSum and
        /// RevenueSumWithoutTaxes hold. For example, 1180 and 1000 give 180.
        /// </summary>
        public decimal AddedTaxesSum => RevenueSum - RevenueSumWithoutTaxes;
        /// <summary>
        /// Settable only within the class hierarchy, which is how Map and its subclasses assign it.
        /// </summary>
        public PrintableTransactionDto[] Transactions { get; protected set; }
        public PrintableInvoiceDto[] Invoices { get; protected set; }
        public PrintableServiceDto[] Services { get; set; }
        public PrintableContractDto[] Contracts { get; set; }

        public static T Map<T>(IDictionaryRegistry dictionaries, Entities.Folio folio) where T : PrintableFolioDto, new()
        {
            // Each total and the transaction list enumerate folio.AllTransactions(true) separately
            // and look up the transaction code once per transaction. Invoices, Services and
            // Contracts stay null, not empty, when the folio's corresponding collection is null.
            var result = new T
            {
                GenericNo = folio.GenericNo,
                LocalCurrencyBalance = folio.LocalCurrencyBalance,
                LocalCurrencyNlsCode = dictionaries.GetCode<Currency>(folio.LocalCurrencyId),
                RevenueSum = folio.AllTransactions(true).Where(t => dictionaries.GetById<TransactionCode>(t.TransactionCodeId).IsRevenue).Sum(t => t.LocalCurrencyAmount),
                RevenueSumWithoutTaxes = folio.AllTransactions(true).Where(t => dictionaries.GetById<TransactionCode>(t.TransactionCodeId).IsRevenue && t.Kind != TransactionKind.Tax).Sum(t => t.LocalCurrencyAmount),
                RevenueSumBeforeDiscount = folio.AllTransactions(true).Where(t => dictionaries.GetById<TransactionCode>(t.TransactionCodeId).IsRevenue).Sum(t => t.LocalCurrencyAmountBeforeDiscount),
                Transactions = folio.AllTransactions(true).Select(t => new PrintableTransactionDto(dictionaries, t)).ToArray(),
                TaxSchemaCode = dictionaries.GetById<TaxSchema>(folio.TaxSchemaId).Code,
                TaxSchemaName = dictionaries.GetById<TaxSchema>(folio.TaxSchemaId).Name,
                Invoices = folio.Invoices?.Select(i => PrintableInvoiceDto.Map(dictionaries, i)).ToArray(),
                Services = folio.Services?.Select(s => PrintableServiceDto.Map(dictionaries, s)).ToArray(),
                Contracts = folio.Contracts?.Select(c => PrintableContractDto.Map(dictionaries, c)).ToArray(),
            };
            return result;
        }
    }
}
