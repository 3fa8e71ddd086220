// Stand-in for the Quirco device integration library: a file a fiscal device returned.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class FiscalAttachment
    {
        public string Name { get; set; }

        public byte[] Bytes { get; set; }
    }
}
