/*
 * Decides when a fiscal-request transaction may be grouped with revenue transactions: they must
 * share business unit and included-tax definition, and either resolve to the same fiscalization
 * name or carry the amount sign expected for the operation. The base factory's constructors are
 * reused unchanged, and names come from each transaction code's template, formatted with the
 * folio's template data.
 */
using System;
using System.Linq;

using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Security;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

using Quirco.Common.DeviceIntergration;

using SmartFormat;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Helpers
{
    public class GroupingFiscalRequestFactory : FiscalRequestFactory
    {
        public GroupingFiscalRequestFactory(IDictionaryRegistry dictionaries, TorvitroPrincipal cachier, FolioViewModel folio)
            : base(dictionaries, cachier, folio)
        {
        }

        public GroupingFiscalRequestFactory(IDictionaryRegistry dictionaries, TorvitroPrincipal cachier, long taxSchemaId)
            : base(dictionaries, cachier, taxSchemaId)
        {
        }

        /// <summary>
        /// Example: for SALE_PETTY_CASH_TOP_UP, one same-unit, same-tax revenue transaction with
        /// Amount -100 makes this true even when names differ; for other operations Amount 100
        /// would.
        /// </summary>
        protected override bool ShouldGroup(Transaction t, System.Collections.Generic.IEnumerable<Transaction> revenueTransactions, FiscalDeviceOperationType fiscalOperation)
        {
            return
                revenueTransactions
                    .Any(tr =>
                    (GetFiscalizationNameFromTransaction(t, out var currentFiscalUsed) == GetFiscalizationNameFromTransaction(tr, out var ifsUsed) && currentFiscalUsed && ifsUsed
                    || (fiscalOperation == FiscalDeviceOperationType.SALE_PETTY_CASH_TOP_UP ? tr.Amount < 0 : tr.Amount > 0))
                    && t.BusinessUnitId == tr.BusinessUnitId
                    && t.IncludedTaxTransactionDefinitionId == tr.IncludedTaxTransactionDefinitionId);
        }

        protected string GetFiscalizationNameFromTransaction(Transaction tran, out bool fiscalNameUsed)
        {
            var transactionCode = Dictionaries.GetById<TransactionCode>(tran.TransactionCodeId);
            // Names only count as matching when both codes define a fiscalization name, so the
            // fallback name alone never triggers grouping.
            fiscalNameUsed = !string.IsNullOrEmpty(transactionCode.FiscalizationName);

            // Without a template, cancellation markers are stripped from the transaction's name,
            // then whitespace is trimmed.
            return fiscalNameUsed ? Smart.Format(transactionCode.FiscalizationName, Folio.GetTransactionTemplateData(tran)) : tran.Name.Replace("(cancellation)", "").Replace("(отмена)", "").Trim();
        }
    }
}
