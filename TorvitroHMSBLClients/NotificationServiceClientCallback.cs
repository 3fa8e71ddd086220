using System;
using System.Collections.Generic;
using System.Reflection;
using Prism.Events;
using Quirco.Common.Events;
using Torvitro.HMS.BL.Clients.Events;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.Events;

namespace Torvitro.HMS.BL.Clients
{
    /// <summary>
    /// Receives server events and publishes each in the client's event aggregator as
    /// ServerEvent&lt;event type&gt;; a dictionary change is published as DictionariesChangedOnServer
    /// too, an exchange rate change as CurrencyExchangeRateChangedOnServer, a reservation change as
    /// ReservationUpdatedOnServer.
    /// </summary>
    public class NotificationServiceClientCallback : INotificationServiceCallback
    {
        private static readonly MethodInfo PublishMethod = typeof(NotificationServiceClientCallback).GetMethod(nameof(Publish), BindingFlags.NonPublic | BindingFlags.Instance);
        private readonly IEventAggregator _eventAggregator;

        public NotificationServiceClientCallback(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public void OnEvent(IEvent @event)
        {
            if (@event == null)
                return;
            PublishMethod.MakeGenericMethod(@event.GetType()).Invoke(this, new object[] { @event });
            // A changed dictionary entity also tells the client which dictionary to reload.
            var dictionaryChange = @event as DictionaryEntityChangedEvent;
            if (dictionaryChange != null)
                _eventAggregator.GetEvent<DictionariesChangedOnServer>().Publish(new[] { dictionaryChange.EntityTypeName });
            var rateChange = @event as CurrencyExchangeRateChangedEvent;
            if (rateChange != null)
                _eventAggregator.GetEvent<CurrencyExchangeRateChangedOnServer>().Publish(new List<long> { rateChange.CurrencyId });
            var reservationChange = @event as ReservationChangedEvent;
            if (reservationChange != null)
                _eventAggregator.GetEvent<ReservationUpdatedOnServer>().Publish(reservationChange.Reservations);
        }

        private void Publish<TEvent>(TEvent @event)
        {
            _eventAggregator.GetEvent<ServerEvent<TEvent>>().Publish(@event);
        }
    }
}
