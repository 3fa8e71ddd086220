// Stand-in for the Quirco launcher: tells whether the server offers a newer client version.
namespace Quirco.Common.Launcher
{
    public interface IAutoUpdater
    {
        bool IsUpdateAvailable(out string latestVersion);
    }
}
