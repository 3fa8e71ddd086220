// Stand-in for the Quirco device integration library: a driver that tells whether it has been
// initialized.
namespace Quirco.Common.DeviceIntergration
{
    public interface IQuircoDeviceV2 : IQuircoDevice
    {
        bool IsInitialized { get; }
    }
}
