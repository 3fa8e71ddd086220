// Stand-in for the Quirco device integration library: result of a card terminal check.
namespace Quirco.Common.DeviceIntergration.CreditCard
{
    public class PinPadTestResult
    {
        public string StatusString { get; set; }
    }
}
