/*
 * Builds the data and parameters for a folio-based printable form. It adds invoices, marketing
 * data and contracts to the base report data, and adds the folio number, tax schema and e-mail
 * settings to the form parameters. Each invoice's transactions are first filtered by status,
 * deletion and the selected folio pockets. They are then merged according to rules read from the
 * report definition, optionally collapsed by code and name, and emitted as top-level rows each
 * followed by its child rows. Merge rules are parsed once and cached for the life of the instance.
 */
using System.Collections.Generic;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Invoice;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Desktop.Infrastructure.PrintableForm;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Reporting.Stimulsoft;
using System.Collections.ObjectModel;
using System.Threading;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Folio;
using Torvitro.HMS.BL.Contracts.Security;
using Quirco.Common.Reporting;

namespace Torvitro.HMS.Desktop.Common.Accounting.PrintableForm
{
    public abstract class FolioOwnerPrintableFormDto : PrintableFormWithCustomValuesDto
    {
        protected readonly IFolioOwnerViewModel<FolioViewModel> FolioOwner;
        /// <summary>
        /// A null or empty selection means every pocket is printed.
        /// </summary>
        private readonly ObservableCollection<FolioPocketViewModel> _selectedPockets;
        /// <summary>
        /// Stays null until TransactionMergeRules is first read, then holds the parsed rules.
        /// </summary>
        private List<TransactionMergeRule> _transactionMergeRules;

        public FolioOwnerPrintableFormDto(PrintableFormViewModel printableFormViewModel, ViewModelContext context,
            IReportFactory reportFactory, IHasCustomFieldValueCollection iHasCustomFieldValueCollection,
            IFolioOwnerViewModel<FolioViewModel> folioOwner, ObservableCollection<FolioPocketViewModel> selectedPockets)
            : base(printableFormViewModel, context, reportFactory, iHasCustomFieldValueCollection)
        {
            FolioOwner = folioOwner;
            _selectedPockets = selectedPockets;
        }

        public bool GroupRevenueTransactionsByName
        {
            get
            {
                // A missing parameter yields false. SingleOrDefault throws on duplicate parameter
                // names, and bool.Parse throws on any value other than a true/false literal.
                var p = ReportDefinition.Parameters.SingleOrDefault(a => a.Name == "ViewModelParameter.GroupRevenueTransactionsByName");
                return p != null && bool.Parse(p.Value);
            }
        }

        public List<TransactionMergeRule> TransactionMergeRules
        {
            get
            {
                // Built once per instance, so later edits to the report definition's parameters
                // are not seen.
                if (_transactionMergeRules == null)
                {
                    _transactionMergeRules = new List<TransactionMergeRule>();
                    var p = ReportDefinition.Parameters.SingleOrDefault(a => a.Name == "ViewModelParameter.TransactionMergeRules");
                    if (p != null)
                    {
                        // Rules are separated by semicolons and empty pieces are dropped, so
                        // "A;;B" yields two rules.
                        foreach (var str in p.Value.Split(new []{';'}, System.StringSplitOptions.RemoveEmptyEntries))
                        {
                            _transactionMergeRules.Add(new TransactionMergeRule(str));
                        }
                    }
                }
                return _transactionMergeRules;
            }
        }

        public override Dictionary<string, object> GetReportData()
        {
            var data = base.GetReportData();

            // Invoices come from the folio view model, while marketing data and contracts come
            // from the underlying model's folio. Each key is set only when its source is present.
            if (FolioOwner?.Folio?.Invoices != null)
                data["Invoices"] = FolioOwner.Folio.Invoices.Select(Selector).ToList();
            var folio = FolioOwner?.Model?.Folio;
            if (folio?.MarketingData != null)
            {
                var marketingData = new MarketingDataViewModel(folio.MarketingData, Context.Dictionaries);
                data["MarketingData"] = new PrintableMarketingDataDto(marketingData);
            }
            if (folio != null)
            {
                // The Contracts key is left out when the folio has no contracts.
                if (folio.Contracts?.Any() == true)
                    data["Contracts"] = folio.Contracts?.Select(c => PrintableContractDto.Map(Context.Dictionaries, c))
                        .ToArray();
            }
            return data;
        }

        public override Dictionary<string, object> GetFormParameters()
        {
            var parameters = base.GetFormParameters();
            // Unlike GetReportData, this method dereferences FolioOwner and its Folio without null
            // checks, so both must be set.
            parameters["GenericNo"] = FolioOwner.Folio.GenericNo;
            var tax = Context.Dictionaries.TaxSchema.Get(FolioOwner.Folio?.Model.TaxSchemaId);
            // When no tax schema is found, both tax keys are absent from the parameters.
            if (tax != null)
            {
                parameters["TaxSchemaCode"] = tax.Code;
                parameters["TaxSchemaName"] = tax.Name;
            }
            // The PDF attachment name is the folio's generic number, a space, the form name and
            // ".pdf". The sender address comes from the current principal, which must be a
            // TorvitroPrincipal or the cast throws.
            EmailReportParameters.SetEmailReportParameters(parameters,
                FolioOwner.GetRecipientEmail(),
                PrintableFormViewModel.Name,
                FolioOwner.Folio.GenericNo + " " + PrintableFormViewModel.Name + ".pdf",
                ((TorvitroPrincipal)Thread.CurrentPrincipal).User.Email);
            return parameters;
        }

        /// <summary>
        /// Pockets are matched by Contains, so the selection must hold the same pocket instances or
        /// equal ones.
        /// </summary>
        public bool IfContainsInPocket(FolioPocketViewModel pocket)
        {
            if (_selectedPockets == null)
                return true;
            return _selectedPockets.Count == 0 || _selectedPockets.Contains(pocket);

        }

        /// <summary>
        /// Strict invoices print only processed, non-deleted transactions. Other invoices print all
        /// non-deleted items regardless of status. Both are limited to the selected pockets.
        /// </summary>
        private PrintableInvoiceDto Selector(Invoice.InvoiceViewModel inv)
        {
            return new PrintableInvoiceDto(inv)
            {
                Transactions = PrepareInvoiceTransactions2Print(inv.Model.Strict
                        ? inv.Transactions.Where(t => t.Status == TransactionStatus.Processed && IfContainsInPocket(t.FolioPocket) && !t.IsDeleted).ToList()
                        : inv.Items.Where(t => IfContainsInPocket(t.FolioPocket) && !t.IsDeleted).ToList()
                ).ToArray()
            };
        }
        /// <summary>
        /// The body is an iterator, so the merging and grouping below run only when the result is
        /// enumerated. Selector forces this at once with ToArray.
        /// </summary>
        public IEnumerable<PrintableDetailedTransactionDto> PrepareInvoiceTransactions2Print(List<TransactionViewModel> transList)
        {
            var items = PrintableInvoiceFormDto.GetTransactionsDtos(transList).ToList();
            // The empty-items check matters because Min and Max below throw on an empty sequence.
            if (TransactionMergeRules.Any() && items.Any())
            {
                foreach (var mergeRule in TransactionMergeRules)
                {
                    // The range is recomputed for each rule because earlier rules remove rows.
                    // Every calendar day from the first to the last date is visited.
                    var date = items.Min(a => a.PostedOrScheduledDate).Date;
                    var lastDate = items.Max(a => a.PostedOrScheduledDate).Date;
                    while (date <= lastDate)
                    {
                        // The first row of the day whose code equals MergeTo is the target. If the
                        // day has none, that day's rows are left untouched. For example, a rule
                        // merging B into R turns R 100 and B 20 on one day into a single R row of
                        // 120.
                        var topLevelTran = items.FirstOrDefault(a => a.PostedOrScheduledDate.Date == date && mergeRule.MergeTo == a.TransactionCodeCode);
                        // Only top-level rows, those with no group id, can be merged away.
                        var tranToMerge = items.Where(a => a.PostedOrScheduledDate.Date == date && mergeRule.MergeFrom.Contains(a.TransactionCodeCode) && !a.TransactionGroupId.HasValue).ToList();
                        if (topLevelTran != null)
                        {
                            if (!string.IsNullOrEmpty(mergeRule.MergedName))
                            {
                                topLevelTran.Name = mergeRule.MergedName;
                            }
                            foreach (var tran in tranToMerge)
                            {
                                topLevelTran.LocalCurrencyAmount += tran.LocalCurrencyAmount.GetValueOrDefault();
                                topLevelTran.LocalCurrencyAmountPerOne += tran.LocalCurrencyAmountPerOne.GetValueOrDefault();
                                topLevelTran.Amount += tran.Amount;
                                topLevelTran.IncludedTaxAmount += tran.IncludedTaxAmount.GetValueOrDefault();

                                items.Remove(tran);
                                // The merged row's children also add their amounts to the target.
                                // They are re-parented only when the target has children of its
                                // own. Otherwise they keep pointing at the removed row and the
                                // output loop skips them.
                                if (tran.HasChildren)
                                {
                                    foreach (var child in items.Where(d => d.TransactionGroupId == tran.TransactionId))
                                    {
                                        if (topLevelTran.HasChildren)
                                        {
                                            child.TransactionGroupId = topLevelTran.TransactionId;
                                        }
                                        topLevelTran.LocalCurrencyAmount += child.LocalCurrencyAmount.GetValueOrDefault();
                                        topLevelTran.LocalCurrencyAmountPerOne += child.LocalCurrencyAmountPerOne.GetValueOrDefault();
                                        topLevelTran.Amount += child.Amount;
                                        topLevelTran.IncludedTaxAmount += child.IncludedTaxAmount.GetValueOrDefault();
                                    }
                                }
                            }
                        }
                        date = date.AddDays(1);
                    }
                }
            }
            if (GroupRevenueTransactionsByName)
            {
                // Non-corrected top-level rows sharing code, name and child status collapse into
                // the first of their group. For example, Minibar qty 1 amount 5 plus qty 2 amount
                // 10 becomes qty 3 amount 15. Children move to the surviving row.
                var queries = items.Where(a => !a.IsCorrected && !a.TransactionGroupId.HasValue)
                    .GroupBy(a => new { a.TransactionCodeCode, a.Name, HasChildren = a.HasChildren }).ToList();
                foreach (var q in queries)
                {
                    var query = q.ToList();
                    for (var i = 1; i < query.Count; i++)
                    {
                        query[0].Quantity += query[i].Quantity;
                        query[0].Amount += query[i].Amount;
                        query[0].LocalCurrencyAmount += query[i].LocalCurrencyAmount;
                        query[0].IncludedTaxAmount += query[i].IncludedTaxAmount;
                        foreach (var child in items.Where(a => a.TransactionGroupId == query[i].TransactionId))
                        {
                            child.TransactionGroupId = query[0].TransactionId;
                        }

                        items.Remove(query[i]);
                    }
                }
                // Runs after the re-parenting above, so children of collapsed parents can now
                // merge with each other under one parent.
                var groupedByGroup =
                    items.Where(a => !a.IsCorrected && a.TransactionGroupId.HasValue)
                        .GroupBy(a => new
                        {
                            a.TransactionGroupId,
                            a.TransactionCodeCode,
                            a.Name
                        }).ToList();
                foreach (var gr in groupedByGroup)
                {
                    var groupItems = gr.ToList();
                    for (var i = 1; i < groupItems.Count; i++)
                    {
                        groupItems[0].Quantity += groupItems[i].Quantity;
                        groupItems[0].Amount += groupItems[i].Amount;
                        groupItems[0].LocalCurrencyAmount += groupItems[i].LocalCurrencyAmount;
                        groupItems[0].IncludedTaxAmount += groupItems[i].IncludedTaxAmount;
                        items.Remove(groupItems[i]);
                    }
                }
            }
            // Top-level rows are ordered by date, then id, and each is followed by its children in
            // list order. A child whose parent is no longer in the list is never yielded.
            foreach (var topLevelTran in items.Where(a => !a.TransactionGroupId.HasValue).OrderBy(a => a.PostedOrScheduledDate).ThenBy(a => a.TransactionId))
            {
                yield return topLevelTran;
                foreach (var child in items.Where(a => a.TransactionGroupId == topLevelTran.TransactionId))
                {
                    yield return child;
                }
            }
        }
    }
}
