/*
 * Builds a printable snapshot of one folio transaction, with English names on request. The
 * constructor reads the TransactionViewModel once and picks names by language. When the posting
 * day differs from the scheduled day, it appends the scheduled date to the name. It takes the
 * totals that include child transactions and flattens code, tax, discount and revenue-type details
 * into plain values. Most properties are get-only; Name, the amount fields, TaxAmount, Quantity,
 * GroupTransactionId and LastScheduledDateInGrouping stay settable after construction.
 */
using System;
using System.Linq;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using PaymentType = Torvitro.HMS.Entities.Dictionaries.PaymentType;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public class PrintableTransactionDto
    {
        public PrintableTransactionDto(TransactionViewModel transactionViewModel, string languageCode = null)
        {
            TransactionId = transactionViewModel.Id;
            Date = transactionViewModel.PostedDate;
            PostedDate = transactionViewModel.PostedDate;
            ScheduledDate = transactionViewModel.ScheduledDate;
            LastScheduledDateInGrouping = transactionViewModel.ScheduledDate;
            // Code, TransactionCodeName and FiscalizationName read TransactionCode without a null
            // check, so the constructor needs a transaction that has a code. LocalCurrency is
            // likewise read directly.
            Code = transactionViewModel.TransactionCode.Code;
            // Only the exact string "ENG" switches to English. In that case the code's NameEn is
            // used, falling back to the view model's Name when NameEn is null.
            Name = languageCode == "ENG" ? (transactionViewModel.TransactionCode?.NameEn ?? transactionViewModel.Name) : transactionViewModel.Name; // название, которое отображается в гриде
            TransactionCodeName = languageCode == "ENG" ? (transactionViewModel.TransactionCode.NameEn ?? transactionViewModel.TransactionCode.Name) : transactionViewModel.TransactionCode.Name;
            
            if (languageCode == "ENG")
            {
                // In English, a service item with an English name overrides the name again: the
                // variant's NameEn comes first, then the item's NameEn, and only then the name
                // chosen above.
                if (transactionViewModel.ServiceItem?.NameEn != null)
                {
                    Name = transactionViewModel.ServiceItemVariant?.NameEn ?? transactionViewModel.ServiceItem?.NameEn ?? Name;
                }
            }
            
            NameHtml = transactionViewModel.NameHtml;
            FiscalizationName = transactionViewModel.TransactionCode.FiscalizationName;
            if (transactionViewModel.PostedDate != null)
            {
                // Dates are compared by calendar day only. When the posting day differs from the
                // scheduled day, the scheduled date is appended in parentheses as dd.MM.yyyy, so a
                // charge posted a day late still shows the day it was scheduled for.
                if (transactionViewModel.ScheduledDate.Date != transactionViewModel.PostedDate.Value.Date)
                {
                    Name += $" (от {transactionViewModel.ScheduledDate:dd.MM.yyyy})";
                }
            }
            // A null TransactionsInGroup counts as having no children here.
            HasChildren = transactionViewModel.TransactionsInGroup?.Any() == true;
            Comment = transactionViewModel.Comment;
            Quantity = transactionViewModel.Quantity;
            TaxAmount = transactionViewModel.IncludedTaxAmountWithChildren;
            TaxCode = transactionViewModel.Tax?.Code;
            TaxName = transactionViewModel.Tax?.Name;
            LocalCurrencyAmount = transactionViewModel.LocalCurrencyAmountWithChildren;
            // A zero quantity divides by 1 and a null total counts as 0, so a total of 50 at
            // quantity 0 gives a unit amount of 50.
            LocalCurrencyAmountPerOne = LocalCurrencyAmount.GetValueOrDefault() /
                                        (Quantity == 0 ? Decimal.One : Quantity);
            LocalCurrencyId = transactionViewModel.LocalCurrency.Id;
            Amount = transactionViewModel.AmountWithChildren;
            CurrencyId = transactionViewModel.Model.TransactionCurrencyId;
            IsRevenue = transactionViewModel.IsRevenue;
            IsChild = transactionViewModel.IsChild;
            IsCorrected = transactionViewModel.CorrectionKind != CorrectionKind.Non;
            GroupTransactionId = transactionViewModel.GroupTransactionId;

            LocalCurrencyAmountBeforeDiscount = transactionViewModel.LocalCurrencyAmountBeforeDiscountWithChildren;
            DiscountCode = transactionViewModel.Discount?.Code;
            // Holds the discount's percentage value; without a discount this is 0, not null.
            DiscountAmount = transactionViewModel.Discount?.DiscountAmountPercents ?? 0m;
            RevenueTypeCode = transactionViewModel.TransactionCode?.RevenueType?.Code;
            RevenueTypeName = transactionViewModel.TransactionCode?.RevenueType?.Name;
            PaymentType = transactionViewModel.TransactionCode?.PaymentType;

            OriginTransactionId = transactionViewModel.OriginTransactionId;
        }

        public long TransactionId { get; }

        public bool IsCorrected { get; }

        /// <summary>
        /// Holds the same value as PostedDate.
        /// </summary>
        [Obsolete]
        public DateTime? Date { get; }

        public DateTime ScheduledDate { get; }

        /// <summary>
        /// Starts equal to ScheduledDate, and callers may overwrite it.
        /// </summary>
        public DateTime LastScheduledDateInGrouping { get; set; }

        public DateTime PostedOrScheduledDate => PostedDate ?? ScheduledDate;

        public DateTime? PostedDate { get; }
        public string Code { get; }
        public string Name { get; set; }
        public string NameHtml { get; }
        public string FiscalizationName { get; }

        public string TransactionCodeName { get; }

        public string Comment { get; }

        public decimal? TaxAmount { get; set; }

        public string TaxCode { get; }
        public string TaxName { get; }

        public decimal Quantity { get; set; }

        public decimal? LocalCurrencyAmount { get; set; }
        public decimal? LocalCurrencyAmountPerOne { get; set; }
        public decimal Amount { get; set; }

        public long CurrencyId { get; }
        public long LocalCurrencyId { get; }

        public bool IsRevenue { get; }
        public bool IsChild { get; }
        public bool HasChildren { get; }

        public long? GroupTransactionId { get; set; }

        public decimal? LocalCurrencyAmountBeforeDiscount { get; set; }
        public string DiscountCode { get; }
        public decimal? DiscountAmount { get; }

        public string RevenueTypeCode { get; }
        public string RevenueTypeName { get; }
        public PaymentType? PaymentType { get; }

        public long? OriginTransactionId { get; }
    }
}
