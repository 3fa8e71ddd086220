/*
 * Supplies exchange rates by forwarding each request to the infrastructure service for the
 * property currently selected in the shared ViewModelContext.
 */
using System;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.DeviceIntergration;

namespace Torvitro.HMS.Desktop.Infrastructure.Currency
{
    public class CurrencyExchangeRatesProvider : ICurrencyExchangeRateProvider
    {
        private readonly ViewModelContext _context;

        public CurrencyExchangeRatesProvider(ViewModelContext context)
        {
            _context = context;
        }

        public decimal? GetExchangeRate(string currencyCode, DateTime? date = null)
        {
            // CurrentProperty is read on each call, so switching property changes which rates are
            // returned. A null date is passed through unchanged.
            return _context.InfrastructureServiceAsync.GetExchangeRate(_context.CurrentProperty.Id, currencyCode, date);
        }
    }
}
