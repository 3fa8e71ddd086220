/*
 * Signals that two prices in different currencies cannot be summed; it keeps both prices and tags
 * the failure with the different-currencies unavailability reason.
 */
using Quirco.Common.Entities.Formulas;
using System.Runtime.Serialization;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.BL.Contracts.Exceptions
{
    public class CurrencyCalculationException : PriceCalculationException
    {
        /// <summary>
        /// Both clashing prices are kept for the caller, and the fixed message is passed through
        /// Loc() for localization.
        /// </summary>
        public CurrencyCalculationException(Price price1, Price price2)
            : base(Rates.UnavailabilityReason.DifferentCurrencies, ("It is impossible to summarize the cost of packeges and\\or rate plans in defferent currencies").Loc())
        {
            Price1 = price1;
            Price2 = price2;
        }

        protected CurrencyCalculationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public Price Price1 { get; }
        public Price Price2 { get; }
    }
}
