// Stand-in for the Quirco launcher: published when the main window is closing.
using Prism.Events;

namespace Quirco.Common.Launcher.Events
{
    public class ApplicationClosingEvent : PubSubEvent<ApplicationClosingEventPayload>
    {
    }
}
