// Stand-in for the Quirco launcher: keeps the client subscribed to server events while the
// server is watched.
namespace Quirco.Common.Launcher
{
    public interface ISubscriptionManager
    {
        void StartTrackServer();

        void StopTrackServer();
    }
}
