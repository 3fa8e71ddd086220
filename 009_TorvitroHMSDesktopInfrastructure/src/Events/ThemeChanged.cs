/*
 * Prism event that carries the newly selected Theme.
 */
using Prism.Events;
using Quirco.Common.Theming;

namespace Torvitro.HMS.Desktop.Infrastructure.Events
{
	public class ThemeChanged : PubSubEvent<Theme> { }
}
