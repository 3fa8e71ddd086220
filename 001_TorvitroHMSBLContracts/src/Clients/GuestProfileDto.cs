/*
 * Describes a guest profile for transfer between layers: identity and document data, contacts,
 * balance, visit statistics, discount ids and marketing data. Only members marked DataMember take
 * part in data contract serialization, so the phonetic names, DocumentData, BalanceCurrency and
 * the two computed names stay within the process. IsReference on the contract keeps object
 * identity, so a profile that reappears inside MatchingProfiles is written once and then
 * referenced.
 */
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Formatting;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Clients
{
    [DataContract(IsReference = true)]
    public class GuestProfileDto
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string GenericNo { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string MiddleName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        /// <summary>
        /// Phonetic name parts have no DataMember, so they are not sent through the data contract.
        /// </summary>
        public String PhoneticFirstName { get; set; }

        public String PhoneticMiddleName { get; set; }

        public string PhoneticLastName { get; set; }

        public DocumentData DocumentData { get; set; }

        [DataMember]
        public DateTime? BirthDate { get; set; }

        [DataMember]
        public string DocumentNumber { get; set; }

        [DataMember]
        public string DocumentSeries { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string Gender { get; set; }

        [DataMember]
        public decimal? Balance { get; set; }

        /// <summary>
        /// ForeignKey names BalanceCurrency as the navigation property this id backs; only the id
        /// itself is serialized.
        /// </summary>
        [ForeignKey(nameof(BalanceCurrency))]
        [DataMember]
        public long? BalanceCurrencyId { get; set; }
        public virtual Currency BalanceCurrency { get; set; }

        [DataMember]
        public List<GuestProfileDto> MatchingProfiles { get; set; }

        [DataMember]
        public DateTime? LastVisitDate { get; set; }

        [DataMember]
        public int? VisitsCount { get; set; }

        /// <summary>
        /// Passes the name parts to the formatter in last, first, middle order.
        /// </summary>
        public string FullName
        {
            get { return NamesFormatter.GetFullName(LastName, FirstName, MiddleName); }
        }

        /// <summary>
        /// Joins series and number with a space and trims spaces at both ends. A null series with
        /// number 123456 gives "123456", and both null give an empty string.
        /// </summary>
        public string DocumentFullNo
        {
            get { return (DocumentSeries + " " + DocumentNumber).Trim(' '); }
        }

        [DataMember]
        public string Tags { get; set; }

        [DataMember]
        public long? CreatedUserId { get; set;}

        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public DateTime ModifiedDate { get; set; }

        [DataMember]
        public long? ManualDiscountId { get; set; }

        [DataMember]
        public long? AutomaticDiscountId { get; set; }

        [DataMember]
        public MarketingData MarketingData { get; set; }

        [DataMember]
        public string Title { get; set; }
    }
}
