// Stand-in for the Quirco device integration library: a fiscal printer driver.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public interface IFiscalDeviceInterface
    {
        IFiscalPrinterRequest CreateFiscalPrinterRequest();

        FiscalDeviceStatus GetStatus(int deviceId);

        IFiscalPrinterResponse DoFiscalPrinterRequest(IFiscalPrinterRequest request);
    }
}
