/*
 * Prism event that rate record prices changed, with an untyped payload.
 */
using Prism.Events;

namespace Torvitro.HMS.Desktop.Infrastructure.Events
{
	public class RateRecordPriceChanged : PubSubEvent<object> { }
}
