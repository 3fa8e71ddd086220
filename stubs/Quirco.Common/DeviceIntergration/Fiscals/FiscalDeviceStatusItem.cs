// Stand-in for the Quirco device integration library: one line of a fiscal printer's status.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class FiscalDeviceStatusItem
    {
        public FiscalDeviceStatusItem(string name, string value, ItemStatus status)
        {
            Name = name;
            Value = value;
            Status = status;
        }

        public string Name { get; }

        public string Value { get; }

        public ItemStatus Status { get; }
    }
}
