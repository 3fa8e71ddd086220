// Stand-in for the Quirco device integration library: state of one fiscal printer status line.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public enum ItemStatus
    {
        Ok,
        Warning,
        Error
    }
}
