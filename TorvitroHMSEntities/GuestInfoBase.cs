/*
 * Personal data of a guest, built on Account: names and phonetic names, sex, birth data, residence
 * address parts, tax and insurance numbers, contacts, language, company, document and visa data.
 * Its methods build display strings from these fields: names with or without title, and with
 * initials, through NamesFormatter, a residence address that prefers the full text, and the birth
 * address and place. SetFullName splits a name back into its parts, and GetAge counts full years
 * up to today. The private helpers JoinParts and JoinWords drop blank parts and trim the others.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using System.Linq;
using Quirco.Common.Infrastructure.Formatting;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class GuestInfoBase : Account
    {
        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string MiddleName { get; set; }

        [DataMember]
        public string PhoneticLastName { get; set; }

        [DataMember]
        public string PhoneticFirstName { get; set; }

        [DataMember]
        public string PhoneticMiddleName { get; set; }

        [DataMember]
        public string Sex { get; set; }

        [DataMember]
        public DateTime? BirthDate { get; set; }

        [DataMember]
        public long? BirthCountryId { get; set; }

        /// <summary>
        /// Country name as text, used by GetBirthPlace; kept apart from BirthCountryId.
        /// </summary>
        [DataMember]
        public string BirthCountry { get; set; }

        [DataMember]
        public string BirthRegion { get; set; }

        [DataMember]
        public string BirthDistrict { get; set; }

        [DataMember]
        public string BirthSettlementType { get; set; }

        [DataMember]
        public string BirthCity { get; set; }

        /// <summary>
        /// Citizenship is kept only as an Id, with no navigation property.
        /// </summary>
        [DataMember]
        public long? CitizenshipCountryId { get; set; }

        [DataMember]
        public long? CountryId { get; set; }

        [DataMember]
        public Country Country { get; set; }

        [DataMember]
        public string Zip { get; set; }

        [DataMember]
        public string Region { get; set; }

        [DataMember]
        public string District { get; set; }

        [DataMember]
        public string SettlementType { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string Street { get; set; }

        [DataMember]
        public string HouseNo { get; set; }

        [DataMember]
        public string BuildingNo { get; set; }

        [DataMember]
        public string Structure { get; set; }

        [DataMember]
        public string FlatNo { get; set; }

        [DataMember]
        public Guid? Fias { get; set; }

        [DataMember]
        public Guid? FiasStreet { get; set; }

        /// <summary>
        /// When not blank, GetFullAddress returns it as is and ignores the address parts below.
        /// </summary>
        [DataMember]
        public string ResidenceAddressFull { get; set; }

        [DataMember]
        public string TaxNumber { get; set; }

        [DataMember]
        public string InsuranceNumber { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public bool? ReceiveSmsNotifications { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public long? LanguageId { get; set; }

        [DataMember]
        public Language Language { get; set; }

        [DataMember]
        public long? CompanyProfileId { get; set; }

        [DataMember]
        public CompanyProfile CompanyProfile { get; set; }

        [DataMember]
        public long? DocumentDataId { get; set; }

        [DataMember]
        public DocumentData DocumentData { get; set; }

        [DataMember]
        public long? VisaDataId { get; set; }

        [DataMember]
        public VisaData VisaData { get; set; }

        [DataMember]
        public List<GuestPhone> Phones { get; set; }

        [DataMember]
        public string VehicleInfo { get; set; }

        /// <summary>"Last First Middle" without empty parts.</summary>
        /// <summary>Compares the personal data of two guests.</summary>
        public static readonly IEqualityComparer<GuestInfoBase> GuestInfoBaseComparer = new GuestInfoBaseDataComparer();

        public string GetFullNameNoTitle()
        {
            // Passes last, first and middle name in that order; the result format is decided by
            // NamesFormatter.
            return NamesFormatter.GetFullName(LastName, FirstName, MiddleName);
        }

        /// <summary>The full name preceded by the title (if any).</summary>
        public string GetFullName()
        {
            // Title is trimmed and followed by one space. If the name without title is "Smith
            // John", Title " Dr " gives "Dr Smith John"; if it is empty, the outer Trim drops the
            // trailing space and leaves "Dr".
            return string.IsNullOrWhiteSpace(Title) ? GetFullNameNoTitle() : (Title.Trim() + " " + GetFullNameNoTitle()).Trim();
        }

        /// <summary>"Last F. M."</summary>
        public string GetNameWithInitials()
        {
            // Passes the names in the same order as GetFullNameNoTitle.
            return NamesFormatter.GetLastNameAndInitials(LastName, FirstName, MiddleName);
        }

        /// <summary>
        /// Splits "Last First Middle" into the name parts (words past the second go to the middle
        /// name); a null or empty value leaves the parts as they are.
        /// </summary>
        public void SetFullName(string fullName)
        {
            // Null or empty leaves the names unchanged; a whitespace-only value passes this check,
            // becomes one empty item and clears all three names.
            if (string.IsNullOrEmpty(fullName))
                return;

            // Splits on single spaces only, so "Smith  John" gives LastName "Smith", an empty
            // FirstName and MiddleName "John".
            var nameItems = fullName.Trim().Split(' ');
            LastName = nameItems.Length > 0 ? nameItems[0] : string.Empty;
            FirstName = nameItems.Length > 1 ? nameItems[1] : string.Empty;
            // Every word after the second goes into MiddleName: "Smith John Paul Jr" gives "Paul
            // Jr".
            MiddleName = nameItems.Length > 2 ? string.Join(" ", nameItems.Skip(2)) : string.Empty;
        }

        /// <summary>Full years of age today; null without a birth date.</summary>
        public int? GetAge()
        {
            if (!BirthDate.HasValue)
                return null;
            var today = DateTime.Today;
            // Starts from the difference in years, then takes one off if this year's birthday has
            // not come yet.
            var age = today.Year - BirthDate.Value.Year;
            // Example: born in June of year Y and checked in March of year Y+24, the difference is
            // 24. Today minus 24 years falls in March of Y, before the birth date, so the result
            // is 23.
            if (BirthDate.Value.Date > today.AddYears(-age))
                age--;
            return age;
        }

        /// <summary>
        /// The residence address: the full address text when it is filled, otherwise its parts
        /// joined with commas.
        /// </summary>
        public string GetFullAddress()
        {
            // A blank full text (null, empty or whitespace) falls back to the parts.
            if (!string.IsNullOrWhiteSpace(ResidenceAddressFull))
                return ResidenceAddressFull;
            // Settlement type and city form one part joined by a space. Zip "Z", SettlementType
            // "T", City "C" and Street "S", with all else blank, give "Z, T C, S".
            return JoinParts(Zip, Region, District, JoinWords(SettlementType, City), Street, HouseNo, BuildingNo, Structure, FlatNo);
        }

        /// <summary>Region, district and settlement of birth joined with commas.</summary>
        public string GetBirthAddress()
        {
            // Blank parts are skipped, so without a district the result is the region, then the
            // settlement.
            return JoinParts(BirthRegion, BirthDistrict, JoinWords(BirthSettlementType, BirthCity));
        }

        /// <summary>Country of birth followed by the birth address.</summary>
        public string GetBirthPlace()
        {
            // An empty birth address is dropped by JoinParts, so only the country remains; if both
            // are empty, the result is an empty string.
            return JoinParts(BirthCountry, GetBirthAddress());
        }

        private static string JoinParts(params string[] parts)
        {
            // Drops null and whitespace-only parts, trims the rest and joins them with a comma and
            // a space; if all are blank, it returns an empty string.
            return string.Join(", ", parts.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()));
        }

        private static string JoinWords(params string[] parts)
        {
            // Same as JoinParts but joins with one space, which keeps a settlement type next to
            // its city inside a single comma-separated part.
            return string.Join(" ", parts.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()));
        }
    }
}
