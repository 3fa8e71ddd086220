using System;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Rate of a currency against a base currency from StartDateTime until EndDateTime (open when null).
    /// </summary>
    [DataContract(IsReference = true)]
    public class CurrencyExchangeRate : TorvitroEntity
    {
        [DataMember]
        public long CurrencyId { get; set; }

        [DataMember]
        public virtual Currency Currency { get; set; }

        [DataMember]
        public long BaseCurrencyId { get; set; }

        [DataMember]
        public decimal ExchangeRate { get; set; }

        [DataMember]
        public DateTime StartDateTime { get; set; }

        [DataMember]
        public DateTime? EndDateTime { get; set; }
    }
}
