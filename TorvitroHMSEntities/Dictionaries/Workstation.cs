/*
 * Workstation entry with a comment and the credit card terminals, fiscal printers and external
 * devices attached to it; FiscalizationQueueChangedEvent refers to workstations by id.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class Workstation : PropertySpecificDictionary
    {
        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public virtual List<CreditCardTerminal> CreditCardTerminals { get; set; }

        [DataMember]
        public virtual List<FiscalPrinter> FiscalPrinters { get; set; }

        [DataMember]
        public virtual List<ExternalDevice> ExternalDevices { get; set; }
    }
}
