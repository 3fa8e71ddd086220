/*
 * Request to convert an amount between two currencies at the exchange rate of a given date.
 */
using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    [DataContract]
    public class ConvertCurrencyRequest
    {
        [DataMember]
        public long FromCurrencyId { get; set; }

        [DataMember]
        public long ToCurrencyId { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public DateTime ExchangeRateDate { get; set; }
    }
}
