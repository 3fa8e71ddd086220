/*
 * Data contract describing a service to add: a variant, a default pocket, quantity, price and
 * discount overrides, a date range, posting flags, a lodging reservation and optional posting
 * times. Validate adds rules that data annotations cannot express.
 */
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.BL.Contracts.Services
{
    [DataContract]
    public class AddServiceRequest : IValidatableObject
    {
        /// <summary>
        /// The type is nullable so that Required can reject a null value. The same applies to
        /// DefaultPocketId.
        /// </summary>
        [DataMember]
        [Required]
        public long? ServiceItemVariantId { get; set; }

        [DataMember]
        [Required]
        public long? DefaultPocketId { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }

        [DataMember]
        public decimal? OverridenUnitPrice { get; set; }

        [DataMember]
        public long? DiscountId { get; set; }
        
        [DataMember]
        public decimal? CalculatedTotal { get; set; }

        [DataMember]
        public long? CalculatedTotalCurrencyId { get; set; } // currency of CalculatedTotal
        
        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public OpenDateRange DateRange { get; set; }

        [DataMember]
        public bool SaveImmediately { get; set; }

        [DataMember]
        public bool DontPost { get; set; }

        [DataMember]
        public LodgingReservation LodgingReservation { get; set; }

        [DataMember]
        public TimeSpan? TimeStart { get; set; }

        [DataMember]
        public TimeSpan? TimeEnd { get; set; }

        /// <summary>
        /// Quantity starts at 1 and DateRange at a new OpenDateRange. A deserialized instance does
        /// not run this constructor.
        /// </summary>
        public AddServiceRequest() {
            DateRange = new OpenDateRange();
            Quantity = 1;
        }

        /// <summary>
        /// Zero quantity passes and only values below zero fail. Because &amp;&amp; binds tighter
        /// than ||, the time check is an exclusive-or: with TimeStart 09:00 and TimeEnd null, one
        /// error is reported against both members, while both null or both set pass. The second
        /// message is not passed through Loc, unlike the first.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext) {
            if (Quantity < 0) {
                yield return new ValidationResult(Loc("The quantity can not be negative"), new[] { "Quantity" });
            }
            if (TimeStart.HasValue && !TimeEnd.HasValue || !TimeStart.HasValue && TimeEnd.HasValue) {
                yield return new ValidationResult("Both start and end posting time or none should be specified", new []{"TimeStart", "TimeEnd"});
            }
        }
    }
}
