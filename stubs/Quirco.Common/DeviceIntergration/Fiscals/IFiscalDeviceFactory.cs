// Stand-in for the Quirco device integration library: gives the fiscal printer driver of a
// device interface.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public interface IFiscalDeviceFactory
    {
        /// <summary>
        /// Null when no driver of that name is known.
        /// </summary>
        IFiscalDeviceInterface CreateFiscalDevice(string deviceInterfaceName, string configuration);
    }
}
