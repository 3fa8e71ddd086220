/*
 * Takes a flat, printable snapshot of a guest profile view model. It covers names, contacts, home
 * and birth address parts, identity document, visa and migration card data, custom fields and the
 * linked company. Values are assigned once in the constructor, and the class keeps no reference to
 * the view model afterwards. Optional nested data is read with null checks, which leaves the
 * matching properties at their defaults. The dictionary registry is used only to build the company
 * part, and CustomField holds one custom field entry in printable form.
 */
using System;
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Clients;
using Torvitro.HMS.Desktop.Common.Booking.GuestInfo;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.ClientsModule.GuestProfiles
{
    public class PrintableGuestProfileInfoDto
    {
        public PrintableGuestProfileInfoDto(IDictionaryRegistry dictionaries, GuestProfileViewModel guestViewModel)
        {
            UniqueId = guestViewModel.Id;
            // The initials form comes from the view model's own method. FullName uses the full
            // name without title, and Title is kept separately.
            NameWithInitials = guestViewModel.GetNameWithInitials();
            Title = guestViewModel.Title;
            FullName = guestViewModel.FullNameNoTitle;
            FirstName = guestViewModel.FirstName;
            LastName = guestViewModel.LastName;
            MiddleName = guestViewModel.MiddleName;
            Sex = guestViewModel.Sex;

            // When the age is unknown, Age keeps the int default of 0.
            if (guestViewModel.Age.HasValue)
            {
                Age = guestViewModel.Age.Value;
            }
            Notes = guestViewModel.Notes;
            Email = guestViewModel.Email;

            // DocumentData and its document type are both optional; document fields stay null
            // when they are missing.
            if (guestViewModel.DocumentData?.DocumentType != null)
            {
                DocumentTypeCode = guestViewModel.DocumentData.DocumentType.Code;
                DocumentTypeName = guestViewModel.DocumentData.DocumentType.Name;
            }

            // Both country fields stay null when the profile has no country.
            if (guestViewModel.Country != null)
            {
                CountryCode = guestViewModel.Country.Code;
                CountryName = guestViewModel.Country.Name;
            }

            // These read DocumentData directly, so they are filled even when the document has no
            // type.
            DocumentNumber = guestViewModel.DocumentData?.DocumentNumber;
            DocumentSeries = guestViewModel.DocumentData?.DocumentSeries;
            DocumentIssuerInfo = guestViewModel.DocumentData?.IssuerInfo;
            DocumentIssueDate = guestViewModel.DocumentData?.IssueDate;
            DocumentExpirationDate = guestViewModel.DocumentData?.ExpirationDate;
            DocumentRegistrationDate = guestViewModel.DocumentData?.RegistrationDate;
            // The department code stays null when there is no DocumentData.
            DocumentDepartmentCode = guestViewModel.DocumentData?.AuthorityOrganCode;

            BirthDate = guestViewModel.BirthDate;

            // The full address string and its separate parts are both copied, so a form can print
            // either.
            Address = guestViewModel.FullAddress;
            Region = guestViewModel.Region;
            SettlmentType = guestViewModel.SettlementType;
            City = guestViewModel.City;
            Street = guestViewModel.Street;
            HouseNo = guestViewModel.HouseNo;
            BuildingNo = guestViewModel.BuildingNo;
            FlatNo = guestViewModel.FlatNo;

            BirthAddress = guestViewModel.BirthAddress;
            // Only the birth country's name is copied; it is null when no birth country is set.
            BirthCountry = guestViewModel.BirthCountry?.Name;
            BirthCity = guestViewModel.BirthCity;
            BirthRegion = guestViewModel.BirthRegion;
            BirthSettlementType = guestViewModel.BirthSettlementType;
            BirthDistrict = guestViewModel.BirthDistrict;

            // The visa and migration card fields are filled only when a visa type is chosen; with
            // visa data but no type, all of them stay null.
            if (guestViewModel.VisaData?.VisaType != null)
            {
                VisaTypeCode = guestViewModel.VisaData.VisaType.Code;
                VisaTypeName = guestViewModel.VisaData.VisaType.Name;
                // The visa kind enum is stored as its integer value.
                VisaKind = (int) guestViewModel.VisaData.VisaType.VisaKind;
                VisaNumber = guestViewModel.VisaData.VisaNumber;
                VisaSeries = guestViewModel.VisaData.VisaSeries;
                VisaIssueDate = guestViewModel.VisaData.VisaIssueDate;
                VisaExpirationDate = guestViewModel.VisaData.VisaExpireDate;
                MigrationCardSeries = guestViewModel.VisaData.MigrationCardSeries;
                MigrationCardNumber = guestViewModel.VisaData.MigrationCardNumber;
                CrossBoardPassDate = guestViewModel.VisaData.CrossBoardPassDate;
                // The checkpoint is optional, so only its name is read, which gives null when none
                // is set.
                CrossBoard = guestViewModel.VisaData.EntranceCheckpoint?.Name;
                MigrationCardArrivalDate = guestViewModel.VisaData.MigrationCardArrivalDate;
                MigrationCardDepartureDate = guestViewModel.VisaData.MigrationCardDepartureDate;
                VisaDecisionDate = guestViewModel.VisaData.DecisionDate;
                VisaTerritory = guestViewModel.VisaData.Territory;
            }

            // CustomFields stays null when the profile has no custom field values. Otherwise there
            // is one entry per value, in the same order. Each entry's Value is the type-based
            // value converted to text (null when that value is null), and its ValueCode is null
            // unless a custom dictionary entry is chosen.
            if (guestViewModel.CustomFieldValues != null)
                CustomFields = guestViewModel.CustomFieldValues.Select(cf =>
                    new CustomField
                    {
                        Code = cf.CustomField.Code,
                        Value = cf.GetValueBasedOnFieldType()?.ToString(),
                        ValueCode = cf.CustomDictionaryValue?.Code,
                    }).ToArray();
            // The company part is built from the linked company's entity and the dictionary
            // registry; without a company it stays null.
            if (guestViewModel.CompanyProfileViewModel != null)
                Company = new PrintableCompanyDto(dictionaries, guestViewModel.CompanyProfileViewModel.Model);
        }

        public long UniqueId { get; set; }
        public string SettlmentType { get; set; }
        public string City { get; set; }
        public string Title { get; set; }
        public String FullName { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Sex { get; set; }
        public int Age { get; set; }
        public string Notes { get; set; }
        public String NameWithInitials { get; set; }
        public String Email { get; set; }
        public String CountryCode { get; set; }
        public String CountryName { get; set; }
        public String Address { get; set; }
        public String DocumentTypeCode { get; set; }
        public String DocumentTypeName { get; set; }
        public String DocumentNumber { get; set; }
        public String DocumentSeries { get; set; }
        public String DocumentDepartmentCode { get; set; }
        public String DocumentIssuerInfo { get; set; }
        public DateTime? DocumentIssueDate { get; set; }
        public DateTime? DocumentExpirationDate { get; set; }
        public DateTime? DocumentRegistrationDate { get; set; }
        public DateTime? BirthDate { get; set; }
        public String BirthCountry { get; set; }
        public String BirthCity { get; set; }
        public string VisaTypeCode { get; set; }
        public string VisaTypeName { get; set; }
        /// <summary>
        /// Nullable, unlike Age, so it stays null when there is no visa type.
        /// </summary>
        public int? VisaKind { get; set; }
        public string VisaNumber { get; set; }
        public string VisaSeries { get; set; }
        public DateTime? VisaIssueDate { get; set; }
        public DateTime? VisaExpirationDate { get; set; }
        public DateTime? VisaDecisionDate { get; set; }
        public string VisaTerritory { get; set; }
        public string MigrationCardSeries { get; set; }
        public string MigrationCardNumber { get; set; }
        public DateTime? MigrationCardArrivalDate { get; set; }
        public DateTime? MigrationCardDepartureDate { get; set; }
        public string TravelPurpose { get; set; }
        public DateTime? CrossBoardPassDate { get; set; }
        public string CrossBoard { get; set; }
        public CustomField[] CustomFields { get; set; }
        public string BirthDistrict { get; set; }
        public string BirthSettlementType { get; set; }
        public string BirthRegion { get; set; }
        public string BirthAddress { get; set; }
        public string FlatNo { get; set; }
        public string BuildingNo { get; set; }
        public string HouseNo { get; set; }
        public string Street { get; set; }
        public string Region { get; set; }
        public PrintableCompanyDto Company { get; set; }
    }

    /// <summary>
    /// One custom field entry: the field's code, its value as text and, for dictionary-based
    /// values, the code of the chosen entry.
    /// </summary>
    public class CustomField
    {
        public string Code { get; set; }

        public string Value { get; set; }

        public string ValueCode { get; set; }
    }
}
