/*
 * Transaction code entry: type, revenue, payment and fiscal settings, plus link lists to taxes,
 * statuses, account types, folio pockets and records that use the code. GetTaxDefinitions picks
 * from TransactionCodeTaxes the definitions applying in one tax schema on one date, and returns
 * null when that list is null. IsPrepayment and RequiresPostFiscalization read only PaymentKind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Code of a posted transaction: charge or payment, its tax, revenue and fiscal settings.
    /// </summary>
    [DataContract(IsReference = true)]
    public class TransactionCode : PropertySpecificDictionary
    {
        [DataMember]
        public string NameEn { get; set; }

        [DataMember]
        public long TransactionTypeId { get; set; }

        [DataMember]
        public virtual TransactionType TransactionType { get; set; }

        [DataMember]
        public long? RevenueTypeId { get; set; }

        [DataMember]
        public virtual RevenueType RevenueType { get; set; }

        [DataMember]
        public long? BusinessUnitId { get; set; }

        [DataMember]
        public long? CreditCardTypeId { get; set; }

        [DataMember]
        public long? CurrencyId { get; set; }

        [DataMember]
        public long? DefaultFolioPocketId { get; set; }

        /// <summary>
        /// Refers to another transaction code by id only; no navigation property is declared for
        /// it.
        /// </summary>
        [DataMember]
        public long? CorrectionTransactionCodeId { get; set; }

        [DataMember]
        public long? ExternalDeviceInterfaceId { get; set; }

        [DataMember]
        public bool IsRevenue { get; set; }

        [DataMember]
        public bool IsCommission { get; set; }

        [DataMember]
        public bool ApplyDiscount { get; set; }

        [DataMember]
        public bool CanBeTransfered { get; set; }

        [DataMember]
        public bool IsCorrectionAllowed { get; set; }

        [DataMember]
        public bool IsZeroPostAllowed { get; set; }

        [DataMember]
        public bool RequireDetalization { get; set; }

        [DataMember]
        public decimal DefaultSum { get; set; }

        [DataMember]
        public string GeneralAccountCode { get; set; }

        [DataMember]
        public PaymentType? PaymentType { get; set; }

        /// <summary>
        /// Nullable; IsPrepayment and RequiresPostFiscalization both return false when it is null.
        /// </summary>
        [DataMember]
        public PaymentKind? PaymentKind { get; set; }

        [DataMember]
        public GoodKind? GoodKind { get; set; }

        [DataMember]
        public EquiringOperation EquiringOperation { get; set; }

        [DataMember]
        public string CustomProcessingInterface { get; set; }

        [DataMember]
        public bool NeedFiscalProcessing { get; set; }

        [DataMember]
        public bool ExternalFiscalization { get; set; }

        [DataMember]
        public string FiscalizationName { get; set; }

        [DataMember]
        public virtual List<TransactionCodeTax> TransactionCodeTaxes { get; set; }

        [DataMember]
        public virtual List<TransactionCodeReservationStatus> ApplicableReservationStatuses { get; set; }

        [DataMember]
        public virtual List<TransactionCodeAccountType> ApplicableAccountTypes { get; set; }

        [DataMember]
        public virtual List<TransactionCodeGroupBookingStatus> ApplicableGroupBookingStatuses { get; set; }

        [DataMember]
        public virtual List<TransactionCodeStandardFolioPocket> ApplicableStandardFolioPockets { get; set; }

        [DataMember]
        public virtual List<TaxTransactionDefinition> UsedInTaxTransactions { get; set; }

        [DataMember]
        public virtual List<Rate> UsedInRates { get; set; }

        [DataMember]
        public virtual List<Transaction> UsedInTransactions { get; set; }

        [DataMember]
        public virtual List<AutoTransferInstruction> UsedInAutoTransferInstructions { get; set; }

        /// <summary>
        /// Ids of the tax definitions the code has in the tax schema at the date: the records with the
        /// latest ApplicableFrom not after the date (no date means always). Null when there are none.
        /// </summary>
        public IEnumerable<long?> GetTaxDefinitions(long taxSchemaId, DateTime date)
        {
            // The null-conditional makes applicable null when TransactionCodeTaxes is null.
            // Records of other schemas and records dated after the date drop out; undated records
            // always pass. The comparison uses full DateTime values, time of day included.
            var applicable = TransactionCodeTaxes?
                .Where(t => t.TaxSchemaId == taxSchemaId && (t.ApplicableFrom == null || t.ApplicableFrom <= date))
                .ToList();
            // No matching record, or no loaded list, gives null rather than an empty sequence.
            if (applicable == null || applicable.Count == 0)
                return null;
            // Max over nullable dates skips nulls, so it is null only when every match is undated.
            // Example: undated record for definition 1, day 10 for 2, day 20 for 3 and 4; queried
            // at day 25, the max is day 20.
            var applicableFrom = applicable.Max(t => t.ApplicableFrom);
            // Only records with that latest date are kept, so the example gives [3, 4] and the
            // undated one drops out; queried at day 5 only the undated record matches, the max is
            // null and the result is [1]. Ids may be null since TaxDefinitionId is nullable.
            return applicable.Where(t => t.ApplicableFrom == applicableFrom).Select(t => t.TaxDefinitionId).ToList();
        }

        /// <summary>
        /// Advance payments (full, partial or plain advance) are fiscalized before the services.
        /// </summary>
        public bool IsPrepayment()
        {
            // The enum is qualified with its namespace because PaymentKind alone names the
            // nullable property here. A null PaymentKind equals none of the values, so the result
            // is false.
            return PaymentKind == Dictionaries.PaymentKind.FSV || PaymentKind == Dictionaries.PaymentKind.FRV || PaymentKind == Dictionaries.PaymentKind.FR;
        }

        /// <summary>
        /// Payments that are fiscalized once more when the services are settled.
        /// </summary>
        public bool RequiresPostFiscalization()
        {
            // A null PaymentKind gives false.
            return PaymentKind == Dictionaries.PaymentKind.PostFiscalization;
        }
    }
}
