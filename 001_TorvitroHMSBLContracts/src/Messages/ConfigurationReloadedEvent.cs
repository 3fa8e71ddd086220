/*
 * Prism pub-sub event that carries a single byte as its payload.
 */
using Prism.Events;

namespace Torvitro.HMS.BL.Contracts.Messages
{
	public class ConfigurationReloadedEvent : PubSubEvent<byte>
	{
	}
}
