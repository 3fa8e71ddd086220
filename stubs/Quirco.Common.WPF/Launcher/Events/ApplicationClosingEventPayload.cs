// Stand-in for the Quirco launcher: the program is about to close; a handler may cancel.
namespace Quirco.Common.Launcher.Events
{
    public class ApplicationClosingEventPayload
    {
        public bool Cancel { get; set; }
    }
}
