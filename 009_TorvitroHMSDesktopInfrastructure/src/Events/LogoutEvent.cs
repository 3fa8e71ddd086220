/*
 * Prism event for logout, with a string payload.
 */
using Prism.Events;

namespace Torvitro.HMS.Desktop.Infrastructure.Events
{
	public class LogoutEvent : PubSubEvent<string> { }
}
