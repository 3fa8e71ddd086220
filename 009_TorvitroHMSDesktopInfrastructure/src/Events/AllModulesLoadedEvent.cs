/*
 * Prism event announcing that all modules have loaded, with an int payload.
 */
using Prism.Events;

namespace Torvitro.HMS.Desktop.Infrastructure.Events
{
	public class AllModulesLoadedEvent : PubSubEvent<int>
	{
	}
}
