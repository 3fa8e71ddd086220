/*
 * Builds a flat printable line from either a folio transaction or an invoice transaction.
 * Transaction-code, revenue-type, currency, discount and pocket ids are resolved into codes
 * through the dictionary registry. The folio constructor fills every property. The invoice
 * constructor fills only the fields an invoice line has, so the rest keep their defaults.
 */
using System;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Folio
{
    public class PrintableTransactionDto
    {
        /// <summary>
        /// Being private, this leaves the two mapping constructors as the only way for outside code
        /// to create an instance.
        /// </summary>
        private PrintableTransactionDto()
        {
        }

        public PrintableTransactionDto(IDictionaryRegistry dictionaries, Transaction transaction)
        {
            var dbCode = dictionaries.GetById<TransactionCode>(transaction.TransactionCodeId);
            // A missing RevenueTypeId is looked up as id 0, and RevenueTypeCode stays null when
            // that lookup yields nothing.
            var dbRevenueType = dictionaries.GetById<RevenueType>(dbCode.RevenueTypeId ?? 0);

            Id = transaction.Id;
            // ParentId holds the id of the group transaction this line belongs to, or null.
            ParentId = transaction.GroupTransactionId;
            Code = dbCode.Code;
            Name = transaction.Name;
            NameHtml = transaction.NameHtml;
            Comment = transaction.Comment;
            RevenueTypeCode = dbRevenueType?.SystemCode;
            ScheduledDate = transaction.ScheduledDate;
            PostedDate = transaction.PostedDate;
            IsRevenue = dbCode.IsRevenue;
            Quantity = transaction.Quantity;
            LocalCurrencyAmount = transaction.LocalCurrencyAmount;
            LocalCurrencyAmountBeforeDiscount = transaction.LocalCurrencyAmountBeforeDiscount;
            Amount = transaction.Amount;
            AmountBeforeDiscount = transaction.AmountBeforeDiscount;
            IncludedTaxAmount = transaction.IncludedTaxAmount;
            CurrencyCode = dictionaries.GetById<Currency>(transaction.TransactionCurrencyId)?.Code;
            // DiscountCode and DiscountAmount are filled only for discounted transactions and stay
            // null otherwise, or when the discount is not found.
            if (transaction.DiscountId.HasValue)
            {
                var discount = dictionaries.GetById<Discount>(transaction.DiscountId.Value);
                DiscountCode = discount?.Code;
                DiscountAmount = discount?.DiscountAmount;
            }
            // PocketCode is set only when the transaction is assigned to a folio pocket; it goes
            // through that pocket's standard pocket entry.
            if (transaction.FolioPocket != null)
            {
                PocketCode = dictionaries.GetById<StandardFolioPocket>(transaction.FolioPocket.StandardFolioPocketId).Code;
            }

            CreatedDate = transaction.CreatedDate;
            ModifiedDate = transaction.ModifiedDate;
            // The payment type comes from the transaction code, not from the transaction itself.
            PaymentType = dbCode.PaymentType;
        }

        /// <summary>
        /// The transaction code is optional here. A null id is looked up as 0, and if nothing is
        /// found, Code, RevenueTypeCode and PaymentType stay null and IsRevenue stays false.
        /// </summary>
        public PrintableTransactionDto(IDictionaryRegistry dictionaries, InvoiceTransaction transaction)
        {
            var dbCode = dictionaries.GetById<TransactionCode>(transaction.TransactionCodeId ?? 0);
            if (dbCode != null)
            {
                var dbRevenueType = dictionaries.GetById<RevenueType>(dbCode.RevenueTypeId ?? 0);

                Code = dbCode.Code;
                RevenueTypeCode = dbRevenueType?.SystemCode;
                IsRevenue = dbCode.IsRevenue;
                PaymentType = dbCode.PaymentType;
            }

            Id = transaction.Id;
            Name = transaction.Name;
            // Invoice lines carry a single date, so ScheduledDate keeps DateTime's default.
            // ParentId, NameHtml, Comment, discount and pocket also remain unset.
            PostedDate = transaction.Date;
            Quantity = transaction.Count;
            LocalCurrencyAmount = transaction.LocalCurrencyAmount;
            // The before-discount amounts simply repeat the amounts, so an invoice line never
            // shows a discount difference.
            LocalCurrencyAmountBeforeDiscount = transaction.LocalCurrencyAmount;
            Amount = transaction.Amount;
            AmountBeforeDiscount = transaction.Amount;
            IncludedTaxAmount = transaction.IncludedTaxAmount;
            CurrencyCode = dictionaries.GetById<Currency>(transaction.CurrencyId)?.Code;
            
            CreatedDate = transaction.CreatedDate;
            ModifiedDate = transaction.ModifiedDate;
        }

        public string PocketCode { get; private set; }
        public long Id { get; private set; }
        public long? ParentId { get; private set; }
        public string Code { get; private set; }
        public string Name { get; private set; }
        public string NameHtml { get; private set; }
        public string Comment { get; private set; }
        public DateTime ScheduledDate { get; private set; }
        public DateTime? PostedDate { get; private set; }
        public decimal Quantity { get; private set; }
        public decimal LocalCurrencyAmount { get; private set; }
        public decimal LocalCurrencyAmountBeforeDiscount { get; private set; }
        public decimal Amount { get; private set; }
        public decimal AmountBeforeDiscount { get; private set; }
        public decimal IncludedTaxAmount { get; private set; }
        public string CurrencyCode { get; private set; }
        public string DiscountCode { get; private set; }
        public decimal? DiscountAmount { get; private set; }
        public bool IsRevenue { get; private set; }
        public string RevenueTypeCode { get; private set; }
        public DateTime CreatedDate { get; private set; }
        public DateTime ModifiedDate { get; private set; }
        public PaymentType? PaymentType { get; private set; }
    }
}
