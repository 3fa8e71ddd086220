// Stand-in for the Quirco device integration library: a request to a fiscal printer.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public interface IFiscalPrinterRequest
    {
        /// <summary>
        /// Logical number of the printer the request is for.
        /// </summary>
        int DeviceId { get; set; }

        string ClerkName { get; set; }

        FiscalDeviceOperationType OperationType { get; set; }

        decimal Amount { get; set; }

        /// <summary>
        /// Text printed as is (PrintRawString).
        /// </summary>
        string RawCheck { get; set; }

        /// <summary>
        /// The receipt to print (PrintFiscalCheck).
        /// </summary>
        FiscalCheck Check { get; set; }

        string HeaderText { get; set; }

        string ClerkInn { get; set; }
    }
}
