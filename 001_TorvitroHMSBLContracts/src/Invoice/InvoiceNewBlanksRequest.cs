/*
 * Requests a batch of invoice blanks of one type, numbered from a template over an index range,
 * and validates itself through IValidatableObject.
 */
using Torvitro.HMS.Entities;
using Quirco.Common.Entities.Validation;
using Quirco.SimpleLocalizer;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Invoice
{
    [DataContract]
    public class InvoiceNewBlanksRequest : ValidatableEntity<long>, IValidatableObject
    {
        [DataMember]
        public long InvoiceTypeId { get; set; }

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public string NumberTemplate { get; set; }

        [DataMember]
        public int StartIndex { get; set; }

        [DataMember]
        public int EndIndex { get; set; }

        [DataMember]
        public DateTime? ValidUntil { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var messages = new List<ValidationResult>();
            // Each check passes a condition that is true for the invalid case. A null or empty
            // template is caught before Contains runs, and "DOC****" passes because it contains
            // '*'.
            this.UpdateValidationError(
                () => string.IsNullOrEmpty(NumberTemplate) || !NumberTemplate.Contains("*"),
                messages,
                "A Document number template must contain the characters '*' where a serial number is placed. For example: DOC****.".Loc(),
                nameof(NumberTemplate));

            // StartIndex 5 with EndIndex 3 makes the condition true, and the error is reported
            // against EndIndex. Equal indexes, such as 10 and 10, are not flagged.
            this.UpdateValidationError(
                () => StartIndex > EndIndex,
                messages,
                "The final index must exceed an initial index".Loc(),
                nameof(EndIndex));

            return messages;
        }
    }
}
