/*
 * Carries the inputs for adding a transaction to a folio and checks them through
 * IValidatableObject. Validate yields one localized ValidationResult for each broken rule, and
 * each result is tied to the name of the property at fault. The past-date rule depends on the
 * caller: it runs only when the caller has put a Property entity into the validation context
 * items, keyed by the Property type. TransactionDetails.Validate looks this request up under the
 * "Parent" context item to apply its group-transaction rule.
 */
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities.Validation;
using Quirco.SimpleLocalizer;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    public class AddTransactionRequest : ValidatableEntity<long>, IValidatableObject
    {
        public long? StandardFolioPocketId { get; set; }
        public Guid? FolioPocketId { get; set; }
        public long? TransactionCodeId { get; set; }
        public bool PostImmediately { get; set; }

        public DateTime? ScheduledDate { get; set; }
        public bool ScheduledDateAllowPast { get; set; }

        public string Name { get; set; }

        public string Comment { get; set; }

        public string NameHtml { get; set; }

        public List<TransactionDetails> Details { get; set; }

        public bool CreateGroupTransaction { get; set; }

        public bool DryRun { get; set; }

        public bool ForceFolioSave { get; set; }

        public long? DiscountId { get; set; }

        public long? BusinessUnitId { get; set; }

        public string UniqueId { get; set; }

        public string ExternalId { get; set; }

        /// <summary>
        /// фискализировать и внести чек в кассу
        /// </summary>
        public bool ReleaseImmediately { get; set; }

        /// <summary>
        /// касса
        /// </summary>
        public long? PointOfSaleId { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {

            // Null and empty lists are treated alike here.
            if (Details == null || !Details.Any())
                yield return new ValidationResult("Payment details are missing".Loc(), new[] { "Details" });

            // Setting ScheduledDateAllowPast turns the past-date rule off entirely, whatever the
            // date.
            if (this.ScheduledDate.HasValue && !ScheduledDateAllowPast)
            {
                object property;
                // With no Property entry in the context, no past-date check happens at all. The
                // date is compared with Property.CurrentDate, not the clock. For example, a
                // CurrentDate of the 10th and a ScheduledDate of the 9th yield an error on
                // ScheduledDate.
                if (validationContext.Items.TryGetValue(typeof(Torvitro.HMS.Entities.Dictionaries.Property), out property))
                {
                    if (this.ScheduledDate.Value < ((Property)property).CurrentDate)
                        yield return new ValidationResult("Scheduled date cannot be in past".Loc(), new[] { "ScheduledDate" });
                }
            }
            // A TransactionCodeId of 0 counts as missing. The code is demanded only when Details
            // is also null or empty. So a request with no details gets both the details error and
            // this one, while a request that has details passes without a code.
            if (!this.TransactionCodeId.HasValue || this.TransactionCodeId == 0)
            {
                if (Details == null || !Details.Any())
                {
                    yield return new ValidationResult("Transaction code is required".Loc(), new[] { "TransactionCodeId" });
                }
            }
            if (this.ReleaseImmediately)
            {
                // Only HasValue is checked, so a PointOfSaleId of 0 passes.
                if (!this.PointOfSaleId.HasValue)
                {
                    yield return new ValidationResult("Point of sale is required".Loc(), new[] { "PointOfSaleId" });
                }
            }

        }
    }
}
