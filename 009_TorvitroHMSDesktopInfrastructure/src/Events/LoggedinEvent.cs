/*
 * Prism event published on login. Its payload carries the principal and a flag that separates a
 * new login from others.
 */
using Prism.Events;
using Torvitro.HMS.BL.Contracts.Security;

namespace Torvitro.HMS.Desktop.Infrastructure.Events
{
	public class LoggedInEvent : PubSubEvent<LoggedInEventPayload>
	{
	}

	/// <summary>
	/// Immutable payload whose values are fixed at construction.
	/// </summary>
	public class LoggedInEventPayload
	{
		public LoggedInEventPayload(TorvitroPrincipal principal, bool newLogin)
		{
			Principal = principal;
			NewLogin = newLogin;
		}

		public TorvitroPrincipal Principal { get; }
		public bool NewLogin { get; }
	}
}
