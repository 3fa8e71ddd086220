// Stand-in for the Quirco device integration library: the marking code of a marked good.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class MarkingInfo
    {
        public string BarCode { get; set; }
    }
}
