/*
 * Prism event listing, as strings, dictionaries loaded on the client.
 */
using Prism.Events;

namespace Torvitro.HMS.Desktop.Infrastructure.Events
{
	public class DictionariesLoadedOnClient : PubSubEvent<string[]>
	{
		
	}
}
