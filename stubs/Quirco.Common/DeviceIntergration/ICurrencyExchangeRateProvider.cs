// Stand-in for the Quirco device integration library: exchange rates for drivers that take
// payments in other currencies.
using System;

namespace Quirco.Common.DeviceIntergration
{
    public interface ICurrencyExchangeRateProvider
    {
        /// <summary>
        /// Null when no rate is known.
        /// </summary>
        decimal? GetExchangeRate(string currencyCode, DateTime? date = null);
    }
}
