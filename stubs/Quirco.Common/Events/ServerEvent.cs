// Stand-in for the Quirco framework (Quirco.Common): the client-side event through which a
// notification pushed by the server (payload TPayload) is handed to subscribers.
using Prism.Events;

namespace Quirco.Common.Events
{
    public class ServerEvent<TPayload> : PubSubEvent<TPayload>
    {
    }
}
