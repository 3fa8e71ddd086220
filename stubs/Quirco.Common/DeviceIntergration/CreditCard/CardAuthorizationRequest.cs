// Stand-in for the Quirco device integration library: an operation asked of a card terminal.
using System;

namespace Quirco.Common.DeviceIntergration.CreditCard
{
    public class CardAuthorizationRequest
    {
        public string FolioNo { get; set; }

        public decimal Amount { get; set; }

        public int? DepartmentId { get; set; }

        public string TransactionId { get; set; }

        public string ExtraTransactionId { get; set; }

        public string InvoiceNumber { get; set; }

        public string AuthCode { get; set; }

        public string RRN { get; set; }

        public string PreauthorizationReferenceNumber { get; set; }

        public string CardHash { get; set; }

        /// <summary>
        /// Date and time of the authorization the operation refers to.
        /// </summary>
        public DateTime? DateTimeAut { get; set; }
    }
}
