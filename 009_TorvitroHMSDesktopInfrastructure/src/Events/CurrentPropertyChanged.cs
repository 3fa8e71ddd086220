/*
 * Prism event carrying a long id when the current property changes.
 */
using Prism.Events;

namespace Torvitro.HMS.Desktop.Infrastructure.Events
{
	public class CurrentPropertyChanged : PubSubEvent<long>
	{
	}
}
