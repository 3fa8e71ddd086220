// Stand-in for the Quirco device integration library: an external device driver configured with
// the XML settings of its workstation entry.
namespace Quirco.Common.DeviceIntergration
{
    public interface IQuircoDevice
    {
        void Initialize(string configuration);
    }
}
