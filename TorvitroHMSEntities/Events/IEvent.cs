namespace Torvitro.HMS.Events
{
    /// <summary>
    /// An event the server publishes to subscribed clients (see INotificationService); clients
    /// subscribe by the full type name of the event class.
    /// </summary>
    public interface IEvent
    {
    }
}
