/*
 * Declares CurrencyExchangeRate storage access: a bulk fetch by ids, all rates on one date, the
 * rates for a pair of currency ids, and a write of one pair's decimal rate on a date.
 */
using System.Collections.Generic;
using System;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ICurrencyExchangeRateRepository : IRepository<CurrencyExchangeRate>
    {
        List<CurrencyExchangeRate> GetByIds(List<long> ids);

        List<CurrencyExchangeRate> GetAllOnDate(DateTime date);

        /// <summary>
        /// Unlike the other members here, this one returns nothing, and both currencies are passed
        /// as ids rather than entities.
        /// </summary>
        void SetRateOnDate(DateTime date, long currencyFrom, long currencyTo, decimal rate);

        CurrencyExchangeRate[] GetRates(long currencyFrom, long currencyTo);
    }
}
