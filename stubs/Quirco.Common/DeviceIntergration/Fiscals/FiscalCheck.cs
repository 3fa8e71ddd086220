// Stand-in for the Quirco device integration library: the contents of one fiscal receipt.
using System.Collections.Generic;

namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class FiscalCheck
    {
        public string CheckId { get; set; }

        public string OrderNo { get; set; }

        /// <summary>
        /// The receipt is only sent to the customer (e-mail or phone), not printed.
        /// </summary>
        public bool DontPrint { get; set; }

        public string CustomerEmail { get; set; }

        public string CustomerPhone { get; set; }

        public AgentInfo Agent { get; set; }

        public ContragentInfo Contragent { get; set; } = new ContragentInfo();

        public RecipientInfo Recipient { get; set; } = new RecipientInfo();

        public List<FiscalCheckItem> CheckItems { get; set; } = new List<FiscalCheckItem>();

        public List<FiscalCheckPayment> Payments { get; set; } = new List<FiscalCheckPayment>();
    }
}
