/*
 * Reshapes the list of transactions printed on a booking folio, based on two optional parameters
 * in the report definition. The base class builds the flat list first. Merge rules then fold, day
 * by day, the transactions with listed codes into one target line, adding up their amounts and
 * removing the source lines. Optional grouping then folds top-level lines that share a code and
 * name into the first line of each group. The result is emitted as top-level lines in date order,
 * each followed by its sub-lines.
 */
namespace Torvitro.HMS.Desktop.BookingModule.Booking.Folio
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quirco.Common.Reporting;
    using Common.Accounting.Dialogs;
    using Desktop.Infrastructure.PrintableForm;
    using Common.Accounting.Folio;
    using Desktop.Infrastructure.ViewModels;
    using Quirco.Common;

    public class BookingFolioFormDtoWithGrouping : BookingFolioFormDto
    {
        /// <summary>
        /// Stays null until TransactionMergeRules is first read. It is then built once and reused
        /// for the life of this object.
        /// </summary>
        private List<TransactionMergeRule> _transactionMergeRules;
        /// <summary>
        /// Stored by the constructor and read lazily by both parameter properties.
        /// </summary>
        private readonly ReportDefinition _reportDefinition;

        public bool GroupRevenueTransactionsByName
        {
            get
            {
                // SingleOrDefault throws if two parameters share this name. A missing parameter
                // means false, and a present value that is not a bool makes bool.Parse throw.
                var paramValue = _reportDefinition.Parameters.SingleOrDefault(a => a.Name == "ViewModelParameter.GroupRevenueTransactionsByName");
                return paramValue != null && bool.Parse(paramValue.Value);
            }
        }

        public List<TransactionMergeRule> TransactionMergeRules
        {
            get
            {
                if (_transactionMergeRules == null)
                {
                    _transactionMergeRules = new List<TransactionMergeRule>();
                    var paramValue = _reportDefinition.Parameters.SingleOrDefault(a => a.Name == "ViewModelParameter.TransactionMergeRules");
                    if (paramValue != null)
                    {
                        // Each ';'-separated segment becomes one rule, and empty segments are
                        // dropped. For example, "A;;B" gives two rules built from "A" and "B".
                        var codes = paramValue.Value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var code in codes)
                        {
                            _transactionMergeRules.Add(new TransactionMergeRule(code));
                        }
                    }
                }
                return _transactionMergeRules;
            }
        }

        public BookingFolioFormDtoWithGrouping(ReportDefinition definition, PrintFolioDialogViewModel printDialog, BookingFolioViewModel bookingFolio, ViewModelContext context, IReportFactory reportFactory, List<TransactionViewModel> transactions)
            : base(printDialog, bookingFolio, context, reportFactory, transactions)
        {
            this._reportDefinition = definition;
        }

        /// <summary>
        /// This is an iterator, so no merging or grouping runs until the result is enumerated, and
        /// each new enumeration repeats all of it.
        /// </summary>
        protected override IEnumerable<PrintableTransactionDto> PrepareTransactions2Print(IEnumerable<TransactionViewModel> tranList)
        {
            // Materialized so that the loops below can remove items and change fields in one
            // mutable list.
            var ret = base.PrepareTransactions2Print(tranList).ToList();

            if (TransactionMergeRules.Any() && ret.Any())
            {
                foreach (var mergeRule in TransactionMergeRules)
                {
                    // The range is recomputed for each rule because earlier rules removed lines.
                    // ret cannot be empty here, because a merge only runs when its target exists
                    // and the target is never removed.
                    var date = ret.Min(a => a.PostedOrScheduledDate).Date;
                    var lastUsedDate = ret.Max(a => a.PostedOrScheduledDate).Date;
                    while (date <= lastUsedDate)
                    {
                        // With no line carrying the target code on this day, nothing is merged for
                        // this day.
                        var mergeTo = ret.FirstOrDefault(a => a.PostedOrScheduledDate.Date == date && mergeRule.MergeTo == a.Code);
                        // The sources include other lines that carry the target code, so duplicate
                        // targets fold into the first one. Sub-lines are excluded; they are
                        // handled through their header below.
                        var transactionsToMerge = ret.Where(a => a.PostedOrScheduledDate.Date == date
                                                              && (mergeRule.MergeFrom.Contains(a.Code) || a.Code == mergeRule.MergeTo)
                                                              && a != mergeTo
                                                              && !a.GroupTransactionId.HasValue).ToList();
                        if (mergeTo != null)
                        {
                            if (transactionsToMerge.Any())
                            {
                                // Only the sources' dates count here, not the target's own.
                                mergeTo.LastScheduledDateInGrouping = transactionsToMerge.Max(a => a.PostedOrScheduledDate);
                            }

                            if (!string.IsNullOrEmpty(mergeRule.MergedName))
                            {
                                mergeTo.Name = mergeRule.MergedName;
                            }

                            foreach (var tran in transactionsToMerge)
                            {
                                // Null amounts count as zero. For example, a target of 100 with
                                // sources of 40 and null ends at 140.
                                mergeTo.LocalCurrencyAmount += (tran.LocalCurrencyAmount ?? 0);
                                mergeTo.LocalCurrencyAmountPerOne += (tran.LocalCurrencyAmountPerOne ?? 0);
                                mergeTo.Amount += tran.Amount;
                                mergeTo.TaxAmount += (tran.TaxAmount ?? 0);
                                // A header whose sub-lines are in ret adds its pre-discount amount through them.
                                mergeTo.LocalCurrencyAmountBeforeDiscount += (tran.HasChildren && ret.Any(d => d.GroupTransactionId == tran.TransactionId)) ? 0 : (tran.LocalCurrencyAmountBeforeDiscount ?? 0);
                                ret.Remove(tran);
                                if (tran.HasChildren) // magic bellow is required for underlying transactions to persist transaction grouping :(
                                {
                                    // The sub-lines' amounts are added to the target on top of the
                                    // header's own amounts.
                                    var underlyingTrans = ret.Where(d => d.GroupTransactionId == tran.TransactionId);
                                    foreach (var underlyingTran in underlyingTrans)
                                    {
                                        // When the target has no sub-lines, these keep pointing at
                                        // the removed header. The final loop then never emits
                                        // them.
                                        if (mergeTo.HasChildren)
                                        {
                                            underlyingTran.GroupTransactionId = mergeTo.TransactionId;
                                        }
                                        mergeTo.LocalCurrencyAmount += (underlyingTran.LocalCurrencyAmount ?? 0);
                                        mergeTo.LocalCurrencyAmountPerOne += (underlyingTran.LocalCurrencyAmountPerOne ?? 0);
                                        mergeTo.Amount += underlyingTran.Amount;
                                        mergeTo.TaxAmount += (underlyingTran.TaxAmount ?? 0);
                                        mergeTo.LocalCurrencyAmountBeforeDiscount += (underlyingTran.LocalCurrencyAmountBeforeDiscount ?? 0);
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
                // Corrected lines and sub-lines are left out. Headers printed with their contents
                // get a separate key, so they never fold into plain lines. ToList fixes the groups
                // before ret is changed.
                foreach (var tranGroup in ret.Where(a=> !(a.IsCorrected || a.GroupTransactionId.HasValue)).GroupBy(a => new { a.Code, a.Name, GroupedByDescription = (this._printDialog.IncludeGroupTransactionContents && a.HasChildren) }).ToList())
                {
                    var items = tranGroup.ToList();
                    var firstItem = items[0];
                    // This uses ScheduledDate, whereas the merge step uses PostedOrScheduledDate.
                    firstItem.LastScheduledDateInGrouping = items.Max(x => x.ScheduledDate);
                    for (var i = 1; i < items.Count; i++)
                    {
                        items[0].Quantity += items[i].Quantity;
                        items[0].Amount += items[i].Amount;
                        // There is no ?? here, so a null on either side makes the sum null. For
                        // example, 50 plus null gives null.
                        items[0].LocalCurrencyAmount += items[i].LocalCurrencyAmount;
                        items[0].TaxAmount += items[i].TaxAmount;
                        items[0].LocalCurrencyAmountBeforeDiscount += items[i].LocalCurrencyAmountBeforeDiscount;
                        // Sub-lines of each absorbed line move under the first line, so they still
                        // print after it.
                        foreach (var child in ret.Where(a => a.GroupTransactionId.HasValue && a.GroupTransactionId.Value == items[i].TransactionId))
                        {
                            child.GroupTransactionId = items[0].TransactionId;
                        }
                        ret.Remove(items[i]);
                    }
                }
            }

            // Sub-lines come out only directly after their header, in list order. A sub-line whose
            // header is no longer in ret is not emitted.
            foreach (var tran in ret.Where(a => !a.GroupTransactionId.HasValue).OrderBy(a => a.PostedOrScheduledDate).ThenBy(a => a.TransactionId))
            {
                yield return tran;
                foreach (var d in ret.Where(d => d.GroupTransactionId == tran.TransactionId))
                {
                    yield return d;
                }
            }
        }
    }
}
