// Stand-in for the Quirco framework (Quirco.Common): one payment document of a bank exchange
// (1C client-bank) file.
using System;
using System.Runtime.Serialization;

namespace Quirco.Common.Infrastructure._1cParser
{
    [DataContract]
    public class BankExchangeDocument
    {
        /// <summary>The document kind as the file names it.</summary>
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public BankExchangeAccount PayerAccount { get; set; }

        [DataMember]
        public BankExchangeAccount RecipientAccount { get; set; }

        /// <summary>The day the payment was made; null when the file does not say.</summary>
        [DataMember]
        public DateTime? PaymentDate { get; set; }

        [DataMember]
        public string PaymentPurpose { get; set; }
    }
}
