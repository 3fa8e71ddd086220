// Stand-in for the Quirco framework (Quirco.Common): the documents of one bank exchange (1C client-bank) file.
using System.Collections.Generic;

namespace Quirco.Common.Infrastructure._1cParser
{
    public class BankExchangeData
    {
        public List<BankExchangeDocument> Documents { get; set; } = new List<BankExchangeDocument>();
    }
}
