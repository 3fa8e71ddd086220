/*
 * Converts a Price to the local currency or to a currency chosen by id, and sums prices. The
 * exchange-rate date is settable.
 */
using System;
using System.Collections.Generic;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities.Formulas;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    public interface ICurrencyConverter
    {
        Currency LocalCurrency { get; }

        Price ConvertToLocalCurrency(Price price);
        Price ConvertFromCurrencyToCurrency(long toCurrency, Price price);
        Price Sum(IEnumerable<Price> prices);
        DateTime ExchangeRateDate { get; set; }
    }
}
