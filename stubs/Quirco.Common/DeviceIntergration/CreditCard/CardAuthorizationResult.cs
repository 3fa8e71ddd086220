// Stand-in for the Quirco device integration library: what a card terminal answered.
using System;

namespace Quirco.Common.DeviceIntergration.CreditCard
{
    public class CardAuthorizationResult
    {
        public bool IsSuccess { get; set; }

        public string ErrorCode { get; set; }

        public string Message { get; set; }

        public CreditCardOperationType CardOperation { get; set; }

        public CreditCardOperationState State { get; set; }

        public decimal Amount { get; set; }

        public int CardType { get; set; }

        public string CardId { get; set; }

        public string CardIssuer { get; set; }

        public string Hash { get; set; }

        public string AuthCode { get; set; }

        public string RRN { get; set; }

        public string ExtraTransactionId { get; set; }

        public DateTime? ProcessingDateTime { get; set; }

        /// <summary>
        /// Slips to print, one string each.
        /// </summary>
        public string[] Checks { get; set; }
    }
}
