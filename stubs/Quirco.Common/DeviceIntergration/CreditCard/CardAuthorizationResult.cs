// Stand-in for the Quirco device integration library: what a card terminal answered.
using System;
using System.Collections.Generic;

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

        public CardType CardType { get; set; }

        public string CardId { get; set; }

        public string CardIssuer { get; set; }

        public string Hash { get; set; }

        public string AuthCode { get; set; }

        public string RRN { get; set; }

        public string ReceiptNo { get; set; }

        public string ExtraTransactionId { get; set; }

        public DateTime? ProcessingDateTime { get; set; }

        /// <summary>
        /// Slips to print, one string each.
        /// </summary>
        public List<string> Checks { get; set; }
    }
}
