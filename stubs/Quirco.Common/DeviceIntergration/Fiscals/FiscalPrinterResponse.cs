// Stand-in for the Quirco device integration library: the plain answer drivers give.
using System.Collections.Generic;

namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class FiscalPrinterResponse : IFiscalPrinterResponse
    {
        public string Message { get; set; }

        public decimal Amount { get; set; }

        public string TerminalId { get; set; }

        public string FiscalCheckNo { get; set; }

        public List<FiscalAttachment> Attachments { get; set; } = new List<FiscalAttachment>();
    }
}
