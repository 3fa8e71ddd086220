using System.Runtime.Serialization;

namespace Torvitro.HMS.Events
{
    /// <summary>An exchange rate of a currency changed.</summary>
    [DataContract]
    public class CurrencyExchangeRateChangedEvent : IEvent
    {
        [DataMember]
        public long CurrencyId { get; set; }
    }
}
