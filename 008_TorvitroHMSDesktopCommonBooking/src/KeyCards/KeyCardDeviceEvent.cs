/*
 * Prism publish/subscribe event that carries a KeyCardOperation to its subscribers.
 */
using Prism.Events;

namespace Torvitro.HMS.Desktop.Common.Booking.KeyCards;

public class KeyCardDeviceEvent : PubSubEvent<KeyCardOperation> { }
