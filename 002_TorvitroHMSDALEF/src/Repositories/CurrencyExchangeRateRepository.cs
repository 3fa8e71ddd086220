/*
 * Keeps exchange rates per currency pair as periods running from StartDateTime up to but not
 * including EndDateTime, where a null end leaves the period open. SetRateOnDate rewrites this
 * timeline by closing the period that covers a date and saving a new one that ends where the next
 * later period starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class CurrencyExchangeRateRepository : TorvitroRepository<CurrencyExchangeRate>, ICurrencyExchangeRateRepository
    {
        public CurrencyExchangeRateRepository(IUnitOfWork repositoryContext, IEntityMerger merger,
            IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        #region TorvitroRepository

        public override IEnumerable<CurrencyExchangeRate> GetAll()
        {
            return Data;
        }
        #endregion

        public List<CurrencyExchangeRate> GetByIds(List<long> ids)
        {
            IQueryable<CurrencyExchangeRate> res = Data;
            // A null or empty id list applies no filter, so all rates are returned.
            if (ids != null && ids.Any())
            {
                res = res.Where(cer => ids.Contains(cer.Id));
            }
            return res.ToList();
        }

        public List<CurrencyExchangeRate> GetAllOnDate(DateTime date)
        {
            // The end is exclusive, so a rate ending at the given moment is not returned and the
            // one starting at that moment is.
            return Data.Where(r => r.StartDateTime <= date &&
                                   (r.EndDateTime > date || r.EndDateTime == null)).ToList();
        }

        public void SetRateOnDate(DateTime date, long currencyFrom, long currencyTo, decimal rate)
        {
            // currencyTo is matched as BaseCurrencyId and currencyFrom as CurrencyId, the same
            // mapping GetRates uses.
            var startRate = Data.FirstOrDefault(r => r.BaseCurrencyId == currencyTo && r.CurrencyId == currencyFrom &&
                                                  r.StartDateTime <= date &&
                                                  (r.EndDateTime > date || r.EndDateTime == null));

            if (startRate != null)
            {
                // A difference below 0.000001 counts as the same rate, so nothing is saved.
                if (Math.Abs(startRate.ExchangeRate - rate) < (decimal) 0.000001)
                    return;
                startRate.EndDateTime = date;
                Save(startRate);
            }

            // Example: a period from day 1 to day 20 is followed by one from day 20, and a new
            // rate is set on day 10. The first period is closed at day 10, and a new period runs
            // from day 10 to day 20. With no later period, the new end stays null.
            var nextRate =
                Data.OrderBy(r => r.StartDateTime)
                    .FirstOrDefault(
                        r => r.BaseCurrencyId == currencyTo && r.CurrencyId == currencyFrom && r.StartDateTime > date);
            startRate = new CurrencyExchangeRate
            {
                BaseCurrencyId = currencyTo,
                CurrencyId = currencyFrom,
                StartDateTime = date,
                ExchangeRate = rate,
                EndDateTime = (nextRate?.StartDateTime)
            };
            Save(startRate);
        }

        public CurrencyExchangeRate[] GetRates(long currencyFrom, long currencyTo)
        {
            return
                Data.Where(d => d.BaseCurrencyId == currencyTo && d.CurrencyId == currencyFrom)
                    .ToArray();
        }
    }
}
