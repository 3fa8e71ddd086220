/*
 * Builds one printable folio from several folios. It starts from the single-folio mapping of the
 * first folio, so the invoices, services and contracts come from that folio alone. It then
 * replaces the balance, the revenue totals and the transaction list with values gathered across
 * every folio. At least one folio is required, because First throws on an empty array.
 */
using System.Linq;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Folio
{
    public class MultiPrintableFolioDto : PrintableFolioDto
    {
        public static MultiPrintableFolioDto Map(IDictionaryRegistry dictionaries, params Entities.Folio[] folios)
        {
            var result = Map<MultiPrintableFolioDto>(dictionaries, folios.First());
            if (folios.Length == 1)
            {
                result.GenericNo = folios.First().GenericNo;
            }

            // Balances are added as plain decimals. For example, folios with balances 100 and -40
            // give 60.
            result.LocalCurrencyBalance = folios.Sum(f => f.LocalCurrencyBalance);
            // The currency code comes from the first folio only, while the balance above adds
            // every folio's local-currency balance.
            result.LocalCurrencyNlsCode = dictionaries.GetCode<Currency>(folios.FirstOrDefault()?.LocalCurrencyId);
            // Revenue counts only transactions whose transaction code is flagged IsRevenue, taken
            // from each folio's AllTransactions(true).
            result.RevenueSum = folios
                .SelectMany(f => f.AllTransactions(true).Where(t => dictionaries.GetById<TransactionCode>(t.TransactionCodeId).IsRevenue))
                .Sum(t => t.LocalCurrencyAmount);
            // This total drops tax-kind lines, so the inherited AddedTaxesSum becomes their share.
            // For example, revenue of 1000 that includes 200 in tax lines gives 800 here and an
            // AddedTaxesSum of 200.
            result.RevenueSumWithoutTaxes = folios
                .SelectMany(f => f.AllTransactions(true).Where(t => dictionaries.GetById<TransactionCode>(t.TransactionCodeId).IsRevenue
                                                                && t.Kind != TransactionKind.Tax))
                .Sum(t => t.LocalCurrencyAmount);
            // This uses the same revenue filter as RevenueSum but sums the amounts before
            // discount.
            result.RevenueSumBeforeDiscount = folios
                .SelectMany(f => f.AllTransactions(true).Where(t => dictionaries.GetById<TransactionCode>(t.TransactionCodeId).IsRevenue))
                .Sum(t => t.LocalCurrencyAmountBeforeDiscount);

            // Transactions are concatenated in the order of the folios and then in each folio's
            // transaction order.
            result.Transactions = folios.SelectMany(f => f.AllTransactions(true)).Select(t => new PrintableTransactionDto(dictionaries, t)).ToArray();
            // The tax schema is taken from the first folio, and the dictionary lookup is repeated
            // for the code and the name.
            result.TaxSchemaCode = dictionaries.GetById<TaxSchema>(folios.First().TaxSchemaId).Code;
            result.TaxSchemaName = dictionaries.GetById<TaxSchema>(folios.First().TaxSchemaId).Name;

            return result;
        }
    }
}
