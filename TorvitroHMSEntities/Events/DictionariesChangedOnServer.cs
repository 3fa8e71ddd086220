using Prism.Events;

namespace Torvitro.HMS.Events
{
    /// <summary>
    /// Client-side event: the server changed the dictionaries of the given entity types (full
    /// type names), so the client reloads them.
    /// </summary>
    public class DictionariesChangedOnServer : PubSubEvent<string[]>
    {
    }
}
