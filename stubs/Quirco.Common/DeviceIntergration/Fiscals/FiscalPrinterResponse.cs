// Stand-in for the Quirco device integration library: the plain answer drivers give.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class FiscalPrinterResponse : IFiscalPrinterResponse
    {
        public string Message { get; set; }

        public decimal Amount { get; set; }
    }
}
