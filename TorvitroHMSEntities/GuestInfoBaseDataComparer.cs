/*
 * Decides whether two guest records carry the same personal data, for use wherever an
 * IEqualityComparer<GuestInfoBase> is accepted, such as LINQ Distinct or a dictionary key. Equals
 * settles same-instance and null cases first. It then compares the scalar fields with ==, the
 * phone numbers in list order, and the document through DocumentEquals. GetHashCode mixes only the
 * two name fields, so records that Equals calls equal always hash alike.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Compares the personal data of two guests (as a reservation guest and the guest profile it
    /// came from): names, birth, citizenship, address, contacts, phones and document. Keys,
    /// numbers and custom fields are left out.
    /// </summary>
    public class GuestInfoBaseDataComparer : IEqualityComparer<GuestInfoBase>
    {
        public bool Equals(GuestInfoBase x, GuestInfoBase y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;

            // Strings are compared ordinally with ==, so case and spaces count: "Smith" and
            // "smith" differ.
            return x.Title == y.Title && x.LastName == y.LastName && x.FirstName == y.FirstName && x.MiddleName == y.MiddleName
                   && x.Sex == y.Sex && x.BirthDate == y.BirthDate
                   && x.BirthCountryId == y.BirthCountryId && x.BirthCountry == y.BirthCountry && x.BirthRegion == y.BirthRegion
                   && x.BirthDistrict == y.BirthDistrict && x.BirthSettlementType == y.BirthSettlementType && x.BirthCity == y.BirthCity
                   && x.CitizenshipCountryId == y.CitizenshipCountryId
                   && x.CountryId == y.CountryId && x.Zip == y.Zip && x.Region == y.Region && x.District == y.District
                   && x.SettlementType == y.SettlementType && x.City == y.City && x.Street == y.Street && x.HouseNo == y.HouseNo
                   && x.BuildingNo == y.BuildingNo && x.Structure == y.Structure && x.FlatNo == y.FlatNo
                   && x.TaxNumber == y.TaxNumber && x.InsuranceNumber == y.InsuranceNumber && x.Email == y.Email
                   && x.LanguageId == y.LanguageId
                   && Phones(x).SequenceEqual(Phones(y))
                   && DocumentEquals(x.DocumentData, y.DocumentData);
        }

        /// <summary>
        /// Only last and first name feed the hash, so guests with the same names collide and fall
        /// through to Equals. A null name hashes like the empty string.
        /// </summary>
        public int GetHashCode(GuestInfoBase obj)
        {
            return (obj.LastName ?? "").GetHashCode() ^ (obj.FirstName ?? "").GetHashCode();
        }

        /// <summary>
        /// A null phone list becomes an empty sequence, so it equals an empty list. Numbers are
        /// compared in order, so [A, B] and [B, A] differ. Phone types are not compared.
        /// </summary>
        private static IEnumerable<string> Phones(GuestInfoBase guest)
        {
            return guest.Phones?.Select(p => p.PhoneNumber) ?? Enumerable.Empty<string>();
        }

        private static bool DocumentEquals(DocumentData x, DocumentData y)
        {
            // Two null documents are equal. One null and one filled document are not.
            if (x == null || y == null)
                return x == y;
            return x.DocumentTypeId == y.DocumentTypeId && x.DocumentSeries == y.DocumentSeries && x.DocumentNumber == y.DocumentNumber
                   && x.IssueDate == y.IssueDate && x.ExpirationDate == y.ExpirationDate && x.IssuerInfo == y.IssuerInfo
                   && x.AuthorityOrganCode == y.AuthorityOrganCode;
        }
    }
}
