/*
 * Entity for one posting on a folio pocket of a property: its code, amounts before and after
 * discount in the transaction and in the local currency, included tax, scheduled and posting dates
 * and links to timeline, service, invoice, discount, business unit and audit log. It refers to
 * other transactions through a group key and an origin key, each with a matching list. Fiscal and
 * card device operations hang off it, with the latest fiscal and post-fiscal operations kept as
 * separate keys. Clone makes an unsaved copy without the child lists, and GetLastSuccessOperation
 * picks from the card operations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.EF;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class Transaction : TaggedEntity, IHasDeletedFlag, IPropertySpecificEntity
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public Property Property { get; set; }

        [DataMember]
        public long FolioPocketId { get; set; }

        [DataMember]
        public FolioPocket FolioPocket { get; set; }

        [DataMember]
        public long TransactionCodeId { get; set; }

        [DataMember]
        public TransactionCode TransactionCode { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string NameHtml { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public TransactionKind Kind { get; set; }

        [DataMember]
        public CorrectionKind CorrectionKind { get; set; }

        /// <summary>
        /// Required, unlike the posting date, user and fact time below, which are nullable.
        /// </summary>
        [DataMember]
        public DateTime ScheduledDate { get; set; }

        [DataMember]
        public DateTime? PostedDate { get; set; }

        [DataMember]
        public long? PostedUserId { get; set; }

        /// <summary>The moment the posting really happened (PostedDate is the business date).</summary>
        [DataMember]
        public DateTime? PostedFactDateTime { get; set; }

        [DataMember]
        public User PostedUser { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }

        /// <summary>
        /// Amount and AmountBeforeDiscount go with TransactionCurrency; the LocalCurrency pair
        /// holds the same sums in LocalCurrency.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public decimal AmountBeforeDiscount { get; set; }

        [DataMember]
        public long TransactionCurrencyId { get; set; }

        [DataMember]
        public Currency TransactionCurrency { get; set; }

        [DataMember]
        public decimal LocalCurrencyAmount { get; set; }

        [DataMember]
        public decimal LocalCurrencyAmountBeforeDiscount { get; set; }

        [DataMember]
        public long LocalCurrencyId { get; set; }

        [DataMember]
        public Currency LocalCurrency { get; set; }

        [DataMember]
        public decimal IncludedTaxAmount { get; set; }

        [DataMember]
        public long? IncludedTaxTransactionDefinitionId { get; set; }

        [DataMember]
        public TaxTransactionDefinition IncludedTaxTransactionDefinition { get; set; }

        [DataMember]
        public long? DiscountId { get; set; }

        [DataMember]
        public Discount Discount { get; set; }

        /// <summary>
        /// Clone keeps GroupTransactionId and GroupTransaction, so a copy stays in the same group
        /// while its own TransactionsInGroup is cleared.
        /// </summary>
        [DataMember]
        public long? GroupTransactionId { get; set; }

        [DataMember]
        public Transaction GroupTransaction { get; set; }

        [DataMember]
        public List<Transaction> TransactionsInGroup { get; set; }

        /// <summary>
        /// Clone keeps OriginTransactionId and OriginTransaction and clears DependantTransactions.
        /// </summary>
        [DataMember]
        public long? OriginTransactionId { get; set; }

        [DataMember]
        public Transaction OriginTransaction { get; set; }

        [DataMember]
        public List<Transaction> DependantTransactions { get; set; }

        [DataMember]
        public long? AutoTransferInstructionId { get; set; }

        [DataMember]
        public AutoTransferInstruction AutoTransferInstruction { get; set; }

        [DataMember]
        public long? TimelineId { get; set; }

        [DataMember]
        public ReservationTimeline Timeline { get; set; }

        [DataMember]
        public long? ServiceItemId { get; set; }

        [DataMember]
        public Service ServiceItem { get; set; }

        [DataMember]
        public long? ServiceItemVariantId { get; set; }

        [DataMember]
        public ServiceItemVariant ServiceItemVariant { get; set; }

        [DataMember]
        public long? InvoiceId { get; set; }

        [DataMember]
        public Invoice Invoice { get; set; }

        [DataMember]
        public long? BusinessUnitId { get; set; }

        [DataMember]
        public BusinessUnit BusinessUnit { get; set; }

        [DataMember]
        public long PropertyAuditLogId { get; set; }

        [DataMember]
        public PropertyAuditLog PropertyAuditLog { get; set; }

        [DataMember]
        public string ExternalId { get; set; }

        /// <summary>Identity of the transaction outside the database (for example in a fiscal receipt).</summary>
        [DataMember]
        public Guid? UniqueId { get; set; }

        /// <summary>When the transaction was last sent out under its UniqueId.</summary>
        [DataMember]
        public DateTime? Timestamp { get; set; }

        /// <summary>
        /// FiscalState with LastFiscalOperation and PostFiscalState with LastPostFiscalOperation
        /// are two separate tracks.
        /// </summary>
        [DataMember]
        public FiscalState FiscalState { get; set; }

        [DataMember]
        public long? LastFiscalOperationId { get; set; }

        [DataMember]
        public ExternalDeviceOperation LastFiscalOperation { get; set; }

        [DataMember]
        public FiscalState PostFiscalState { get; set; }

        [DataMember]
        public long? LastPostFiscalOperationId { get; set; }

        [DataMember]
        public ExternalDeviceOperation LastPostFiscalOperation { get; set; }

        /// <summary>
        /// Clone clears this list but copies both fiscal states and both last-operation keys.
        /// </summary>
        [DataMember]
        public List<ExternalDeviceOperation> FiscalOperations { get; set; }

        [DataMember]
        public List<ServiceItemReleaseFact> ReleaseFacts { get; set; }

        /// <summary>
        /// Read by GetLastSuccessOperation; cleared by Clone.
        /// </summary>
        [DataMember]
        public List<CreditCardOperation> CreditCardOperations { get; set; }

        /// <summary>
        /// Marking codes scanned for a marked good; they go to the fiscal receipt.
        /// </summary>
        [DataMember]
        [NotMapped]
        public List<TransactionMarkingData> MarkingData { get; set; }

        [DataMember]
        public User CreatedUser { get; set; }

        [DataMember]
        public User ModifiedUser { get; set; }

        /// <summary>
        /// Not mapped, so the deleted flag lives only in memory and in serialized data, not in the
        /// table.
        /// </summary>
        [DataMember]
        [NotMapped]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// A copy as a new transaction (no Id) with the same amounts and dates; its group,
        /// dependants, fiscal and card operations and release facts are not copied.
        /// </summary>
        public Transaction Clone()
        {
            // MemberwiseClone is shallow: references such as Property, FolioPocket, the
            // currencies, Timeline and the MarkingData list are shared with the original.
            var clone = (Transaction)MemberwiseClone();
            // Clearing Id and RowVersion separates the copy's identity and row version from the
            // original.
            clone.Id = 0;
            clone.RowVersion = null;
            // Other values, including UniqueId, ExternalId, Timestamp and the posting fields, are
            // copied unchanged.
            clone.TransactionsInGroup = null;
            clone.DependantTransactions = null;
            clone.FiscalOperations = null;
            clone.CreditCardOperations = null;
            clone.ReleaseFacts = null;
            return clone;
        }

        /// <summary>The latest successful card operation of the transaction, or null.</summary>
        public CreditCardOperation GetLastSuccessOperation()
        {
            // A null list gives null; only Succeeded operations count, ordered by processing time
            // or, when it is missing, creation time, with Id breaking ties. With two succeeded
            // operations, one processed at 10:00 and one unprocessed created at 11:00, the second
            // is returned.
            return CreditCardOperations?
                .Where(o => o.State == ExternalDeviceOperationState.Succeeded)
                .OrderBy(o => o.ProcessingDateTime ?? o.CreatedDate)
                .ThenBy(o => o.Id)
                .LastOrDefault();
        }
    }
}
