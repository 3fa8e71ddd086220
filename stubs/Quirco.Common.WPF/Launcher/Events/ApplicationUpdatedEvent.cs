// Stand-in for the Quirco launcher: the update check is over; the payload is a message for the
// user, or null.
using Prism.Events;

namespace Quirco.Common.Launcher.Events
{
    public class ApplicationUpdatedEvent : PubSubEvent<string>
    {
    }
}
