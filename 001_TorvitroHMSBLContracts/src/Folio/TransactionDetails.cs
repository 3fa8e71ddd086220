/*
 * Describes one line of a transaction request: name, amount, currency, count, service variant and
 * identifiers. Count starts at 1 rather than 0 when a line is built without setting it. Validate
 * applies a rule only when the validation context's "Parent" item is an AddTransactionRequest with
 * CreateGroupTransaction set. In that case each line needs either an Amount or a
 * ServiceItemVariantId.
 */
using Torvitro.HMS.Entities;
using Quirco.Common.Entities.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    public class TransactionDetails : ValidatableEntity<long>, IValidatableObject
    {
        public string Name { get; set; }

        public string NameHtml { get; set; }

        public decimal? Amount { get; set; }

        public decimal? AmountBeforeDiscount { get; set; }

        public long? CurrencyId { get; set; }

        public decimal Count { get; set; }

        public string Comment { get; set; }

        public string TransactionCode { get; set; }

        public long? ServiceItemVariantId { get; set; }

        public string UniqueId { get; set; }

        public string ExternalId { get; set; }

        public DateTime? ScheduledDate { get; set; }

        public string MarkingData { get; set; }

        public TransactionDetails()
        {
            Count = 1;
        }

        //Для операций типа групповой транзакции, не используется для обычных действий
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // The indexer throws KeyNotFoundException when the context has no "Parent" entry, so
            // the caller must supply one. A value of any other type becomes null through as, and
            // the rule is then skipped.
            var originalRequest = validationContext.Items["Parent"] as AddTransactionRequest;
            if (originalRequest != null && originalRequest.CreateGroupTransaction)
            {
                // For example, Amount null and ServiceItemVariantId null yield an error on
                // ServiceItemVariantId. An Amount of 0 has a value and passes.
                if (!this.Amount.HasValue && !this.ServiceItemVariantId.HasValue)
                    yield return new ValidationResult("В детализации не указана стоимость, поэтому требуется указать идентификатор услуги или варианта услуги", new[] { "ServiceItemVariantId" });
            }
        }
    }
}
