/*
 * Prism pub-sub event with no payload; subscribers receive only the signal.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.Login
{
    using Prism.Events;

    public class LockApplicationEvent : PubSubEvent
    {
    }
}
