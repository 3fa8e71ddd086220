// Stand-in for the Quirco device integration library: the status lines of a fiscal printer.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class FiscalDeviceStatus
    {
        public FiscalDeviceStatusItem[] Items { get; set; }
    }
}
