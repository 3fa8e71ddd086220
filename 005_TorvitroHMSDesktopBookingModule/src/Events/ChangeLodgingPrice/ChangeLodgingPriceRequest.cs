/*
 * Carries a request to change a lodging reservation's price and validates it as an
 * IValidatableObject. A reason must be chosen unless the request only drops the overridden price.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Quirco.Common.Entities.Validation;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.BookingModule.Events.ChangeLodgingPrice
{
    public class ChangeLodgingPriceRequest : ValidatableEntity<long>, IValidatableObject
    {
        // Выброс переопределения цены.
        public bool DropOverridenPrice { get; set; }

        // Причина пересчета.
        public long? ReasonId { get; set; }

        // Цена.
        public decimal? NewPrice { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // When DropOverridenPrice is true no reason is required. NewPrice is never checked
            // here, so a null price passes validation.
            if (!DropOverridenPrice)
            {
                if (!ReasonId.HasValue)
                {
                    // The member name array attaches the error to ReasonId, so a bound form shows
                    // it on that field.
                    yield return new ValidationResult(Loc("Choose a reason for rate change"), new []{"ReasonId"});
                }
            }

            yield break;
        }
    }
}
