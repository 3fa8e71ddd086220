// Stand-in for the Quirco device integration library: a driver that runs in the background
// between Start and Stop.
namespace Quirco.Common.DeviceIntergration
{
    public interface IStartStopModule
    {
        void Start();

        void Stop();
    }
}
