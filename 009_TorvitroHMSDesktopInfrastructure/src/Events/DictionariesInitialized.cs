/*
 * Prism event signalling that the dictionaries are initialized, with an untyped payload.
 */
using Prism.Events;

namespace Torvitro.HMS.Desktop.Infrastructure.Events
{
	public class DictionariesInitialized : PubSubEvent<object> { }
}
