/*
 * Extends the guest profile printable form so that its transaction rows can be merged and grouped
 * according to report parameters. ToDtos takes the rows built by the base class and applies any
 * merge rules day by day. If the grouping parameter is set, it then collapses rows that share a
 * transaction code and name. Finally it yields top-level rows in date order, each followed by its
 * child rows. Both options are read from ReportDefinition.Parameters, and the merge rules are
 * parsed once and cached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.PrintableForm;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Reporting;

namespace Torvitro.HMS.Desktop.ClientsModule.GuestProfiles
{
  public class GuestProfilePrintableFormDtoWithGrouping
    : PrintableForms.GuestProfilePrintableFormDto
  {
    /// <summary>
    /// A missing parameter means false. A present value goes through bool.Parse, so any text other
    /// than true or false throws, and SingleOrDefault throws if the name appears more than once.
    /// </summary>
    public bool GroupRevenueTransactionsByName =>
      ReportDefinition.Parameters.SingleOrDefault(a => a.Name == "ViewModelParameter.GroupRevenueTransactionsByName") is { } parameter &&
      bool.Parse(parameter.Value);

    private List<TransactionMergeRule>? _transactionMergeRules;

    public List<TransactionMergeRule> TransactionMergeRules
    {
      get
      {
        // Built on first read and cached, so parameter changes after that point are not seen.
        if (_transactionMergeRules is null)
        {
          _transactionMergeRules = new List<TransactionMergeRule>();

          if (ReportDefinition.Parameters.SingleOrDefault(a => a.Name == "ViewModelParameter.TransactionMergeRules") is { } parameter)
          {
            // For example, "A;B;" yields two rules because the trailing empty entry is dropped.
            // How each segment is interpreted is left to TransactionMergeRule.
            var mergeRules = parameter.Value.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries);
            foreach (var mergeRule in mergeRules)
            {
              _transactionMergeRules.Add(new TransactionMergeRule(mergeRule));
            }
          }
        }

        return _transactionMergeRules;
      }
    }

    public GuestProfilePrintableFormDtoWithGrouping(
      PrintableFormViewModel printableFormViewModel,
      ViewModelContext context,
      IReportFactory reportFactory,
      GuestProfileViewModel guestProfile,
      bool printGroupContents,
      ObservableCollection<FolioPocketViewModel> selectedPockets
    )
      : base(
        printableFormViewModel,
        context,
        reportFactory,
        guestProfile,
        printGroupContents,
        selectedPockets
      )
    {
    }

    /// <summary>
    /// Same as the other constructor, except it passes an explicit transaction list to the base
    /// class.
    /// </summary>
    public GuestProfilePrintableFormDtoWithGrouping(
      PrintableFormViewModel printableFormViewModel,
      ViewModelContext context,
      IReportFactory reportFactory,
      GuestProfileViewModel guestProfile,
      IEnumerable<TransactionViewModel> transactions,
      bool printGroupContents,
      ObservableCollection<FolioPocketViewModel> selectedPockets
    )
      : base(
        printableFormViewModel,
        context,
        reportFactory,
        guestProfile,
        transactions,
        printGroupContents,
        selectedPockets
      )
    {
    }

    public override IEnumerable<PrintableProfileTransactionDto> ToDtos(
      IEnumerable<TransactionViewModel> tranList
    )
    {
      var dtos = base.ToDtos(tranList).ToList();

      if (TransactionMergeRules.Any() && dtos.Any())
      {
        foreach (var mergeRule in TransactionMergeRules)
        {
          // The date range is recomputed for each rule because earlier rules may have removed
          // rows.
          var date = dtos.Min(a => a.PostedOrScheduledDate).Date;
          var maxDate = dtos.Max(a => a.PostedOrScheduledDate).Date;

          while (date <= maxDate)
          {
            // Only the first row of the day with the target code receives the merge. Source rows
            // must be top-level, and on a day with no target row they stay as they are.
            var mergeToDto = dtos.FirstOrDefault(a =>
              a.PostedOrScheduledDate.Date == date &&
              mergeRule.MergeTo == a.TransactionCodeCode);
            var mergeFromDtos = dtos.Where(a =>
              a.PostedOrScheduledDate.Date == date &&
              mergeRule.MergeFrom.Contains(a.TransactionCodeCode) &&
              a.TransactionGroupId == null).ToList();

            if (mergeToDto is not null)
            {
              if (mergeFromDtos.Any())
              {
                // Records the latest posted or scheduled time among the rows folded into the
                // target.
                mergeToDto.LastScheduledDateInGrouping = mergeFromDtos.Max(a => a.PostedOrScheduledDate);
              }

              if (!string.IsNullOrEmpty(mergeRule.MergedName))
              {
                mergeToDto.Name = mergeRule.MergedName;
              }

              foreach (var tran in mergeFromDtos)
              {
                // Null amounts count as zero, so a target of 100 plus sources of 40 and null gives
                // 140.
                mergeToDto.LocalCurrencyAmount += tran.LocalCurrencyAmount ?? 0m;
                mergeToDto.LocalCurrencyAmountPerOne += tran.LocalCurrencyAmountPerOne ?? 0m;
                mergeToDto.Amount += tran.Amount;
                mergeToDto.IncludedTaxAmount += tran.IncludedTaxAmount ?? 0m;
                // Removing the row is allowed here because the loop walks the separate
                // mergeFromDtos list, not dtos.
                dtos.Remove(tran);

                if (tran.HasChildren)
                {
                  // The child amounts are always added to the target. Children are moved under the
                  // target only when the target has children of its own; otherwise they keep their
                  // old group id.
                  foreach (var child in dtos.Where(d => d.TransactionGroupId == tran.TransactionId))
                  {
                    if (mergeToDto.HasChildren)
                    {
                      child.TransactionGroupId = mergeToDto.TransactionId;
                    }

                    mergeToDto.LocalCurrencyAmount += child.LocalCurrencyAmount ?? 0m;
                    mergeToDto.LocalCurrencyAmountPerOne += child.LocalCurrencyAmountPerOne ?? 0m;
                    mergeToDto.Amount += child.Amount;
                    mergeToDto.IncludedTaxAmount += child.IncludedTaxAmount ?? 0m;
                  }
                }
              }
            }

            date = date.AddDays(1);
          }
        }
      }

      // Group items with same transaction code and name if set
      if (GroupRevenueTransactionsByName)
      {
        // Corrected rows and child rows are left out. When PrintGroupContents is on, the
        // HasChildren key keeps rows with children apart from rows without them.
        var groups =
          dtos
            .Where(a => !a.IsCorrected && a.TransactionGroupId == null)
            .GroupBy(a => new
            {
              a.TransactionCodeCode,
              a.Name,
              HasChildren = PrintGroupContents && a.HasChildren
            })
            .ToList();

        foreach (var group in groups)
        {
          var items = group.ToList();
          // The first row of each group absorbs the others, so rows with quantities 1, 2 and 1
          // become one row with quantity 4.
          items[0].LastScheduledDateInGrouping = items.Max(x => x.ScheduledDate);

          for (int i = 1; i < items.Count; i++)
          {
            items[0].Quantity += items[i].Quantity;
            items[0].Amount += items[i].Amount;
            items[0].LocalCurrencyAmount += items[i].LocalCurrencyAmount;
            items[0].IncludedTaxAmount += items[i].IncludedTaxAmount;

            // Children of an absorbed row are reattached to the surviving row so they still print
            // under it.
            dtos
              .Where(a => a.TransactionGroupId != null && a.TransactionGroupId.Value == items[i].TransactionId)
              .ToList()
              .ForEach(a =>
              {
                a.TransactionGroupId = items[0].TransactionId;
              });

            dtos.Remove(items[i]);
          }
        }
      }

      // Top-level rows are ordered by date and then by transaction id, and each is followed by its
      // children in list order. A row whose group id matches no remaining top-level row is not
      // yielded.
      foreach (var topLevelTran in dtos.Where(a => a.TransactionGroupId == null).OrderBy(a => a.PostedOrScheduledDate).ThenBy(a => a.TransactionId))
      {
        yield return topLevelTran;

        foreach (var tran in dtos.Where(d => d.TransactionGroupId == topLevelTran.TransactionId))
        {
          yield return tran;
        }
      }
    }
  }
}
