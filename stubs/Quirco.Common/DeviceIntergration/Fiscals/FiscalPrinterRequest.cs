// Stand-in for the Quirco device integration library: the plain request drivers hand out.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class FiscalPrinterRequest : IFiscalPrinterRequest
    {
        public int DeviceId { get; set; }

        public string ClerkName { get; set; }

        public FiscalDeviceOperationType OperationType { get; set; }

        public decimal Amount { get; set; }

        public string RawCheck { get; set; }

        public FiscalCheck Check { get; set; }

        public string HeaderText { get; set; }

        public string ClerkInn { get; set; }
    }
}
