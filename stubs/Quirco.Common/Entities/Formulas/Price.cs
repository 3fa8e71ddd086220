// Stand-in for the Quirco framework (Quirco.Common): an amount in a currency (by currency id).
using System.Runtime.Serialization;

namespace Quirco.Common.Entities.Formulas
{
    [DataContract]
    public struct Price
    {
        /// <summary>No amount in no currency (currency id 0).</summary>
        public static readonly Price Undefined = new Price(0, 0);

        public Price(decimal amount, long currencyId)
        {
            Amount = amount;
            CurrencyId = currencyId;
        }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public long CurrencyId { get; set; }

        public Price Round(decimal roundTo, RoundingMode mode)
        {
            return new Price(Amount.Round(roundTo, mode), CurrencyId);
        }

        public static Price operator *(Price price, decimal multiplier)
        {
            return new Price(price.Amount * multiplier, price.CurrencyId);
        }

        public override string ToString()
        {
            return Amount.ToString("0.##");
        }
    }
}
