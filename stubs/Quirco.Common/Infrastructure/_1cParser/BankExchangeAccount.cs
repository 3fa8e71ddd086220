// Stand-in for the Quirco framework (Quirco.Common): a party of a bank exchange (1C client-bank) document.
using System.Runtime.Serialization;

namespace Quirco.Common.Infrastructure._1cParser
{
    [DataContract]
    public class BankExchangeAccount
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string INN { get; set; }

        /// <summary>The settlement account number.</summary>
        [DataMember]
        public string Number { get; set; }
    }
}
