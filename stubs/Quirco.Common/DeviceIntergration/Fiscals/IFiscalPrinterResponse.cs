// Stand-in for the Quirco device integration library: a fiscal printer's answer.
using System.Collections.Generic;

namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public interface IFiscalPrinterResponse
    {
        string Message { get; }

        decimal Amount { get; }

        /// <summary>
        /// Serial number of the device that printed the receipt.
        /// </summary>
        string TerminalId { get; }

        string FiscalCheckNo { get; }

        /// <summary>
        /// Documents the device produced (electronic receipts).
        /// </summary>
        List<FiscalAttachment> Attachments { get; }
    }
}
