/*
 * Describes a company account that derives from Account and implements IHasFolio. It holds legal
 * and banking requisites, addresses, contacts and role flags for agent, payer or seller. A profile
 * can point to another profile as its main one, and it owns lists of contacts, commissions, quotas
 * and reservations. IsReference serialization lets the self-reference through MainProfile and the
 * back-references from child records round-trip without repeating objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class CompanyProfile : Account, IHasFolio
    {
        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string NameOnFolio { get; set; }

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
        public string PostAddress { get; set; }

        [DataMember]
        public string PostAddressZip { get; set; }

        [DataMember]
        public string LegalAddress { get; set; }

        [DataMember]
        public string LegalAddressZip { get; set; }

        [DataMember]
        public string ActualAddress { get; set; }

        [DataMember]
        public string ContractNumber { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string Fax { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Notes { get; set; }

        /// <summary>
        /// IsAgent, IsPayer and IsSeller are independent flags, so one company can hold several
        /// roles at once.
        /// </summary>
        [DataMember]
        public bool IsAgent { get; set; }

        [DataMember]
        public bool IsPayer { get; set; }

        [DataMember]
        public bool IsSeller { get; set; }

        /// <summary>
        /// IsDuplicate is nullable, so unset (null) is distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsDuplicate { get; set; }

        /// <summary>
        /// Refers to another CompanyProfile and is null when this profile points to none.
        /// </summary>
        [DataMember]
        public long? MainProfileId { get; set; }

        [DataMember]
        public CompanyProfile MainProfile { get; set; }

        /// <summary>
        /// A nullable FolioId lets a company exist without a folio.
        /// </summary>
        [DataMember]
        public long? FolioId { get; set; }

        [DataMember]
        public Folio Folio { get; set; }

        /// <summary>
        /// The guarantee kind and the payer discount below are optional links, and both are null
        /// when not set.
        /// </summary>
        [DataMember]
        public long? GuaranteeKindId { get; set; }

        [DataMember]
        public GuaranteeKind GuaranteeKind { get; set; }







        [DataMember]
        public long? PayerDiscountId { get; set; }

        [DataMember]
        public Discount PayerDiscount { get; set; }

        [DataMember]
        public List<CompanyContactInfo> ContactInfos { get; set; }

        /// <summary>
        /// These are the commissions whose CompanyProfileId points here. Each one carries its own
        /// booking sources.
        /// </summary>
        [DataMember]
        public List<CompanyComission> CompanyComissions { get; set; }

        [DataMember]
        public List<Quota> Quotas { get; set; }

        [DataMember]
        public List<Reservation> Reservations { get; set; }

        /// <summary>
        /// NotMapped keeps this list out of the database mapping while DataMember still serializes
        /// it. It therefore holds only what code fills in before sending.
        /// </summary>
        [DataMember]
        [NotMapped]
        public List<Channels.Channel> Channels { get; set; }
    }
}
