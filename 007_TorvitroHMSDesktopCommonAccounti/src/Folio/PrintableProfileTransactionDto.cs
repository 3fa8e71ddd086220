/*
 * Builds a flat, printable snapshot of one folio transaction from a TransactionViewModel. The
 * constructor copies identifiers, dates, status, names and flags, and takes the amount totals that
 * include child transactions. It flattens the optional related objects (transaction code, folio
 * pocket and its standard pocket, discount, tax) into plain values that stay null, empty or false
 * when the object is absent. Every property remains settable after construction.
 * LastScheduledDateInGrouping is left at its default until a caller assigns it.
 */
using System;
using System.Linq;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public class PrintableProfileTransactionDto
    {
        public PrintableProfileTransactionDto(TransactionViewModel transactionViewModel)
        {
            TransactionId = transactionViewModel.Id;
            ScheduledDate = transactionViewModel.ScheduledDate;
            StatusCode = transactionViewModel.Status.Code;
            PostedDate = transactionViewModel.PostedDate;
            // A missing transaction code yields empty strings here, not null, for both the code
            // and its name.
            TransactionCodeCode = transactionViewModel.TransactionCode == null
                ? string.Empty
                : transactionViewModel.TransactionCode.Code;
            TransactionCodeName = transactionViewModel.TransactionCode == null
                ? string.Empty
                : transactionViewModel.TransactionCode.Name;
            Name = transactionViewModel.Name;
            NameHtml = transactionViewModel.NameHtml;
            Comment = transactionViewModel.Comment;
            Quantity = transactionViewModel.Quantity;
            // Any correction kind other than Non marks the row as corrected.
            IsCorrected = transactionViewModel.CorrectionKind != CorrectionKind.Non;
            IncludedTaxAmount = transactionViewModel.IncludedTaxAmountWithChildren;
            LocalCurrencyAmount = transactionViewModel.LocalCurrencyAmountWithChildren;
            // Gives the unit amount: the total with children divided by quantity. A zero quantity
            // divides by 1 and a null total counts as 0. For example, 300 at quantity 3 gives 100,
            // and 300 at quantity 0 stays 300.
            LocalCurrencyAmountPerOne = LocalCurrencyAmount.GetValueOrDefault() /
                                        (Quantity == 0 ? Decimal.One : Quantity);
            Amount = transactionViewModel.AmountWithChildren;
            CurrencyId = transactionViewModel.Model.TransactionCurrencyId;
            CurrencyCode = transactionViewModel.TransactionCurrency?.Code;
            AmountFormatted = transactionViewModel.ForeignCurrencyAmountFormatted;
            IsRevenue = transactionViewModel.IsRevenue;
            IsChild = transactionViewModel.IsChild;
            TransactionGroupId = transactionViewModel.GroupTransactionId;
            HasChildren = transactionViewModel.TransactionsInGroup.Any();
            // The pocket name and non-cash flag are set only when a folio pocket exists. The
            // standard pocket code and name also need that pocket's StandardFolioPocket, otherwise
            // they stay null.
            if (transactionViewModel.FolioPocket != null)
            {
                FolioPocketName = transactionViewModel.FolioPocket.Name;
                IsNonCashFolioPocket = transactionViewModel.FolioPocket.IsNonCashTransfer;

                var standardFolioPocket = transactionViewModel.FolioPocket.StandardFolioPocket;
                if (standardFolioPocket != null)
                {
                    StandardFolioPocketCode = standardFolioPocket.Code;
                    StandardFolioPocketName = standardFolioPocket.Name;
                }
            }

            // Для детализированной печати
            LocalCurrencyAmountBeforeDiscount = transactionViewModel.LocalCurrencyAmountBeforeDiscountWithChildren;
            // A null discount or tax leaves the matching code and name fields null.
            DiscountCode = transactionViewModel.Discount?.Code;
            var taxVm = transactionViewModel.Tax;
            if (taxVm != null)
            {
                TaxCode = taxVm.Code;
                TaxName = taxVm.Name;
            }

            OriginTransactionId = transactionViewModel.OriginTransactionId;
        }

        /// <summary>
        /// Uses the posting date and falls back to the scheduled date for unposted rows.
        /// </summary>
        public DateTime PostedOrScheduledDate => PostedDate ?? ScheduledDate;

        /// <summary>
        /// Not filled by the constructor, so it holds DateTime's default value until set.
        /// </summary>
        public DateTime LastScheduledDateInGrouping { get; set; }

        public long TransactionId { get; set; }

        public DateTime ScheduledDate { get; set; }
        public string StatusCode { get; set; }
        public DateTime? PostedDate { get; set; }
        public string TransactionCodeCode { get; set; }
        public string TransactionCodeName { get; set; }
        public string Name { get; set; }
        public string NameHtml { get; set; }
        public string Comment { get; set; }
        public decimal Quantity { get; set; }
        public bool IsCorrected { get; set; }
        public decimal? IncludedTaxAmount { get; set; }
        public decimal? LocalCurrencyAmount { get; set; }
        public decimal? LocalCurrencyAmountPerOne { get; set; }
        public decimal Amount { get; set; }
        public long CurrencyId { get; set; }
        public string CurrencyCode { get; set; }
        public string AmountFormatted { get; set; }
        public bool IsRevenue { get; set; }
        public bool IsChild { get; set; }
        public long? TransactionGroupId { get; set; }
        public string FolioPocketName { get; set; }
        public string StandardFolioPocketName { get; set; }
        public string StandardFolioPocketCode { get; set; }
        public bool IsNonCashFolioPocket { get; set; }
        public bool HasChildren { get; set; }
        public decimal? LocalCurrencyAmountBeforeDiscount { get; set; }
        public string DiscountCode { get; set; }
        public string TaxCode { get; set; }
        public string TaxName { get; set; }
        public long? OriginTransactionId { get; set; }
    }
}
