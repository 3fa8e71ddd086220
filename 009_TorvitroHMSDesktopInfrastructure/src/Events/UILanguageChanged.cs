/*
 * Prism event announcing a UI language change as a string.
 */
using Prism.Events;

namespace Torvitro.HMS.Desktop.Infrastructure.Events
{
	public class UILanguageChanged : PubSubEvent<string> { }
}
