/*
 * Defines a property's legal entity as a property-specific dictionary entry. It holds tax and
 * registration codes, bank requisites, an authorized representative, addresses and contacts, plus
 * an optional agent role. It also lists the card terminals and fiscal printers that belong to it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Legal entity of the property: requisites printed on documents and used for fiscalization.
    /// </summary>
    [DataContract(IsReference = true)]
    public class BusinessUnit : PropertySpecificDictionary
    {
        /// <summary>
        /// TaxIdentificationNumber, Kpp, Ogrn, Okpo and Okved are free strings; nothing here checks
        /// their format.
        /// </summary>
        [DataMember]
        public string TaxIdentificationNumber { get; set; }

        [DataMember]
        public string Kpp { get; set; }

        [DataMember]
        public string Ogrn { get; set; }

        [DataMember]
        public string Okpo { get; set; }

        [DataMember]
        public string Okved { get; set; }

        [DataMember]
        public string BankName { get; set; }

        [DataMember]
        public string BankCity { get; set; }

        [DataMember]
        public string BankBic { get; set; }

        [DataMember]
        public string PaymentAccount { get; set; }

        [DataMember]
        public string CorrespondentAccount { get; set; }

        [DataMember]
        public string AuthDocumentBase { get; set; }

        [DataMember]
        public string AuthorizedRepresentative { get; set; }

        [DataMember]
        public string AuthorizedRepresentativePosition { get; set; }

        [DataMember]
        public string AuthorizedRepresentativePowerOfAttorney { get; set; }

        [DataMember]
        public string ReceiverName { get; set; }

        /// <summary>
        /// Address, ActualAddress and PostAddress are three separate strings, and none is derived
        /// from another.
        /// </summary>
        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string ActualAddress { get; set; }

        [DataMember]
        public string PostAddress { get; set; }

        [DataMember]
        public string GeneralManagerName { get; set; }

        [DataMember]
        public string Phones { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Fax { get; set; }

        /// <summary>
        /// Nullable, so "not set" (null) is distinct from AgentType.None.
        /// </summary>
        [DataMember]
        public AgentType? AgentType { get; set; }

        /// <summary>
        /// This is the reverse side of CreditCardTerminal.BusinessUnitId. Because that id is not
        /// nullable, every terminal belongs to exactly one unit.
        /// </summary>
        [DataMember]
        public virtual List<CreditCardTerminal> CreditCardTerminals { get; set; }

        [DataMember]
        public virtual List<FiscalPrinter> FiscalPrinters { get; set; }
    }
}
