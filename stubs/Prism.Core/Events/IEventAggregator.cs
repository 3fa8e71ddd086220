// Stand-in for Prism.Core 6 (Prism.Events): gives out the single instance of each event type.
namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
