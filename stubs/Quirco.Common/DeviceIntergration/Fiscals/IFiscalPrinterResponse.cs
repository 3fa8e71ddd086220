// Stand-in for the Quirco device integration library: a fiscal printer's answer.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public interface IFiscalPrinterResponse
    {
        string Message { get; }

        decimal Amount { get; }
    }
}
