/*
 * Snapshot of a business unit's requisites for printing: names and code, registration and tax
 * numbers, bank details, authorized representative data, addresses, manager, contacts and agent
 * type. The constructor copies each value once from the entity, so later changes to the entity do
 * not show up here, while the public setters let printed values be adjusted afterwards.
 */
using Torvitro.HMS.Entities.Dictionaries;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Shared
{
    public class BusinessUnitDto
    {
        /// <summary>
        /// There is no parameterless constructor, so the DTO is created only from an existing
        /// business unit; passing null throws NullReferenceException at the first property read.
        /// </summary>
        public BusinessUnitDto(BusinessUnit businessUnit)
        {
            Name = businessUnit.Name;
            Code = businessUnit.Code;
            // TaxIdentificationNumber, Kpp, Ogrn, Okpo and Okved are copied verbatim, with no
            // format checks.
            TaxIdentificationNumber = businessUnit.TaxIdentificationNumber;
            Kpp = businessUnit.Kpp;
            Ogrn = businessUnit.Ogrn;
            Okpo = businessUnit.Okpo;
            Okved = businessUnit.Okved;
            // Bank details stay separate strings: bank name, city, BIC, payment account and
            // correspondent account.
            BankName = businessUnit.BankName;
            BankCity = businessUnit.BankCity;
            BankBic = businessUnit.BankBic;
            PaymentAccount = businessUnit.PaymentAccount;
            CorrespondentAccount = businessUnit.CorrespondentAccount;
            AuthDocumentBase = businessUnit.AuthDocumentBase;
            AuthorizedRepresentative = businessUnit.AuthorizedRepresentative;
            AuthorizedRepresentativePosition = businessUnit.AuthorizedRepresentativePosition;
            AuthorizedRepresentativePowerOfAttorney = businessUnit.AuthorizedRepresentativePowerOfAttorney;
            ReceiverName = businessUnit.ReceiverName;
            // Three addresses are kept apart, each copied from the entity property of the same
            // name.
            Address = businessUnit.Address;
            PostAddress = businessUnit.PostAddress;
            ActualAddress = businessUnit.ActualAddress;
            GeneralManagerName = businessUnit.GeneralManagerName;
            // Phones is one string copied as-is; it is not split into separate numbers.
            Phones = businessUnit.Phones;
            AgentType = businessUnit.AgentType;
            Email = businessUnit.Email;
            Fax = businessUnit.Fax;
        }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Code { get; set; }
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
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string PostAddress { get; set; }
        [DataMember]
        public string ActualAddress { get; set; }
        [DataMember]
        public string GeneralManagerName { get; set; }
        [DataMember]
        public string Phones { get; set; }
        /// <summary>
        /// Nullable, so the DTO can also hold no agent type.
        /// </summary>
        [DataMember]
        public AgentType? AgentType { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Fax { get; set; }
    }
}
