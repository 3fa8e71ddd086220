// Stand-in for the Quirco device integration library: something configured from an XML settings
// string before use.
namespace Quirco.Common.DeviceIntergration.Common
{
    public interface ICanInitialize
    {
        void Initialize(string configuration);
    }
}
