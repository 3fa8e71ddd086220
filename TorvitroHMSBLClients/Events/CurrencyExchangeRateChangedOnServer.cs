using System.Collections.Generic;
using Prism.Events;

namespace Torvitro.HMS.BL.Clients.Events
{
    /// <summary>
    /// Client-side event: the server changed the exchange rates of the currencies with the given ids.
    /// </summary>
    public class CurrencyExchangeRateChangedOnServer : PubSubEvent<List<long>>
    {
    }
}
