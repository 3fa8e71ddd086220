/*
 * Builds the data and parameter dictionaries that a report uses to print a group booking form,
 * adding to what the folio-owner base class already supplies. GetReportData calls the base method
 * and then stores lists under fixed keys: quota items, folio transactions, guests of active
 * bookings, lodgings, services, discounts and agents. GetFormParameters also extends the base
 * parameters, adding the group's header fields, its default rate, and the full details of the
 * billing and paying company profiles. Both methods read the stored group booking view model when
 * they are called, so the output matches the view model's state at print time. The nested quota
 * item DTO flattens one contract item into plain properties that the report can bind to.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.PrintableDtos.GroupsEvents;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Service;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Shared;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.PrintableForm;
using Torvitro.HMS.Desktop.Common.Booking.Quotas;
using Torvitro.HMS.Desktop.Common.Booking.Quotas.Bookings;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Reporting;
using Torvitro.HMS.Desktop.BookingModule.Events;
using Torvitro.HMS.Desktop.BookingModule.Shared;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using System;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.Booking
{
    /// <summary>
    /// Passes the group booking view model to the base constructor twice, filling two of its
    /// parameters. The transactions and the group-contents flag are stored here and read only
    /// later, when GetReportData runs.
    /// </summary>
    public class GroupBookingPrintableFormDto : FolioOwnerPrintableFormDto
    {
        private readonly GroupBookingViewModel _groupBookingViewModel;
        private readonly IEnumerable<TransactionViewModel> _transactions;
        /// <summary>
        /// When true, GetReportData places each transaction's grouped inner transactions in the
        /// list right after it. The field is protected, so subclasses can read the same choice.
        /// </summary>
        protected readonly bool PrintGroupContents;

        public GroupBookingPrintableFormDto(PrintableFormViewModel printableFormViewModel, ViewModelContext context, IReportFactory reportFactory, GroupBookingViewModel groupBookingViewModel, IEnumerable<TransactionViewModel> transactions, ObservableCollection<FolioPocketViewModel> selectedPockets, bool printGroupContents)
            : base(printableFormViewModel, context, reportFactory, groupBookingViewModel, groupBookingViewModel, selectedPockets)
        {
            _groupBookingViewModel = groupBookingViewModel;
            _transactions = transactions;
            PrintGroupContents = printGroupContents;
        }

        /// <summary>
        /// Keys are written with the indexer, so any key the base already filled is replaced rather
        /// than added a second time.
        /// </summary>
        public override Dictionary<string, object> GetReportData()
        {
            var reportData = base.GetReportData();

            // RoomCount is nullable, and a lifted comparison with null is false. Contract items
            // with a null or negative room count are therefore left out of the list.
            reportData["PrintableQuotaItemDto"] =
                _groupBookingViewModel.Quota.ContractItems
                .Where(qi => qi.Layout.RoomCount >= 0)
                .Select(i => new PrintableQuotaItemDto(i)).ToList();

            // The list stays empty when the group has no folio, but the key is still set. The
            // entries come from the transactions passed to the constructor; the folio only decides
            // whether they are used.
            var transactionDtos = new List<PrintableTransactionDto>();
            if (_groupBookingViewModel.Folio != null)
            {
                foreach (var item in _transactions)
                {
                    transactionDtos.Add(new PrintableTransactionDto(item, null));
                    // Expansion goes one level deep and does not recurse. For example, parent T
                    // with children C1 and C2 yields T, C1, C2. With the flag off, or with a null
                    // or empty child collection, only T is added.
                    if (PrintGroupContents && item.TransactionsInGroup?.Any() == true)
                    {
                        foreach (var innerItem in item.TransactionsInGroup)
                        {
                            transactionDtos.Add(new PrintableTransactionDto(innerItem, null));
                        }
                    }
                }
            }

            reportData["PrintableTransactionDto"] = transactionDtos;
            // When ContractItems is null, this key is not written at all. A report reading it then
            // sees whatever the base left there, or no key.
            if (_groupBookingViewModel.Quota.ContractItems != null)
            {
                var printableIndividualReservationDtos = new List<PrintableIndividualReservationDto>();
                // Only bookings in these three statuses contribute guests. Bookings in any other
                // status are skipped entirely.
                foreach (var booking in _groupBookingViewModel.Quota.Bookings.Where(a => a.Status == ReservationStatus.InHouse || a.Status == ReservationStatus.Reservation || a.Status == ReservationStatus.Out))
                {
                    // The index passed to each DTO restarts at zero for every booking. Two
                    // bookings with 2 and 3 guests give indices 0, 1, 0, 1, 2.
                    printableIndividualReservationDtos.AddRange(booking.Guests.Select((resGuest, idx) => new PrintableIndividualReservationDto(idx, resGuest)));
                }
                reportData["PrintableIndividualReservationDto"] = printableIndividualReservationDtos;
            }

            // An event with no hall reservations gives an empty list.
            reportData["LodgingReservations"] = _groupBookingViewModel.Event.Lodgings?
            .Select(l => new PrintableLodgingReservationDto(_groupBookingViewModel.Dictionaries, l.Model)).ToList();

            // This is stored as a deferred LINQ query, so services are mapped when the report
            // enumerates it, not at this point. It is null when there is no folio or the folio
            // has no service collection.
            reportData["Services"] = _groupBookingViewModel.Folio?.Model.Services?.Select(s => PrintableServiceDto.Map(_groupBookingViewModel.Dictionaries, s));

            // Each discount key is null when the event has no discount of that kind. Otherwise it
            // holds a DTO built from that discount's model.
            reportData["DiscountLodging"] = _groupBookingViewModel.Event.LodgingDiscount == null ? null : new PrintableDiscountEntityDto(_groupBookingViewModel.Event.LodgingDiscount?.Model);
            reportData["DiscountEquipment"] = _groupBookingViewModel.Event.EquipmentDiscount == null ? null : new PrintableDiscountEntityDto(_groupBookingViewModel.Event.EquipmentDiscount?.Model);
            reportData["DiscountServices"] = _groupBookingViewModel.Event.ServicesDiscount == null ? null : new PrintableDiscountEntityDto(_groupBookingViewModel.Event.ServicesDiscount?.Model);

            // The value is null, not an empty array, when the agent collection is null or empty.
            // Otherwise ToArray maps the agents into DTOs at this point.
            reportData["GroupBookingAgents"] = _groupBookingViewModel.GroupBookingAgents?.Any() == true ? _groupBookingViewModel.GroupBookingAgents?.Select(gba => new PrintableGroupBookingAgentDto(_groupBookingViewModel.Dictionaries, gba.Model)).ToArray() : null;

            return reportData;
        }

        /// <summary>
        /// Adds group-level values to the base parameters. Keys for optional parts (default rate,
        /// billing company, paying company) are added only when that part exists, so they may be
        /// missing from the dictionary rather than null.
        /// </summary>
        public override Dictionary<string, object> GetFormParameters()
        {
            var parameters = base.GetFormParameters();

            // Model.GroupBooking has to be non-null here, because this line dereferences it
            // without a null check.
            parameters["CreatedDate"] = _groupBookingViewModel.Model.GroupBooking.CreatedDate;

            parameters["GroupName"] = _groupBookingViewModel.Name;
            parameters["GroupGenericNo"] = _groupBookingViewModel.GenericNo;
            // Status is dereferenced directly, while GuaranteeKind uses a null-conditional and
            // yields null when it is unset.
            parameters["GroupStatusString"] = _groupBookingViewModel.Status.Name;
            parameters["Notes"] = _groupBookingViewModel.Notes;
            parameters["Guarantee"] = _groupBookingViewModel.GuaranteeKind?.Name;
            parameters["ArrivalDate"] = _groupBookingViewModel.Quota.ArrivalDate;
            parameters["DepartureDate"] = _groupBookingViewModel.Quota.DepartureDate;

            // Both key pairs get the same rate code and name. Without a default rate, none of the
            // four keys is added.
            if (_groupBookingViewModel.DefaultRate != null)
            {
                parameters["OutsideGroupDatesRateCode"] = _groupBookingViewModel.DefaultRate.Code;
                parameters["OutsideGroupDatesRateName"] = _groupBookingViewModel.DefaultRate.Name;

                parameters["DefaultRateCode"] = _groupBookingViewModel.DefaultRate.Code;
                parameters["DefaultRateName"] = _groupBookingViewModel.DefaultRate.Name;
            }

            // CompanyProfileId is used as a profile object, not as an identifier value. When it is
            // null, every Company key in this block is absent.
            if (_groupBookingViewModel.CompanyProfileId != null)
            {
                var billingCompanyProfile = _groupBookingViewModel.CompanyProfileId;

                parameters["CompanyName"] = billingCompanyProfile.Name;
                parameters["CompanyGenericNo"] = billingCompanyProfile.GenericNo;
                parameters["CompanyNameOnFolio"] = billingCompanyProfile.NameOnFolio;
                parameters["CompanyLegalAddress"] = billingCompanyProfile.LegalAddress;
                parameters["CompanyPostAddress"] = billingCompanyProfile.PostAddress;
                parameters["CompanyActualAddress"] = billingCompanyProfile.ActualAddress;
                parameters["CompanyContractNumber"] = billingCompanyProfile.ContractNumber;
                parameters["CompanyPhone"] = billingCompanyProfile.Phone;
                parameters["CompanyEmail"] = billingCompanyProfile.Email;
                parameters["CompanyFax"] = billingCompanyProfile.Fax;
                parameters["CompanyNotes"] = billingCompanyProfile.Notes;
                parameters["CompanyTaxIdentificationNumber"] = billingCompanyProfile.TaxIdentificationNumber;
                parameters["CompanyKpp"] = billingCompanyProfile.Kpp;
                parameters["CompanyOgrn"] = billingCompanyProfile.Ogrn;
                parameters["CompanyOkpo"] = billingCompanyProfile.Okpo;
                parameters["CompanyOkved"] = billingCompanyProfile.Okved;
                parameters["CompanyBankName"] = billingCompanyProfile.BankName;
                parameters["CompanyBankBic"] = billingCompanyProfile.BankBic;
                parameters["CompanyPaymentAccount"] = billingCompanyProfile.PaymentAccount;
                parameters["CompanyCorrespondentAccount"] = billingCompanyProfile.CorrespondentAccount;
                parameters["CompanyAuthDocumentBase"] = billingCompanyProfile.AuthDocumentBase;
                parameters["CompanyAuthorizedRepresentative"] = billingCompanyProfile.AuthorizedRepresentative;
                parameters["CompanyAuthorizedRepresentativePosition"] = billingCompanyProfile.AuthorizedRepresentativePosition;
                parameters["CompanyAuthorizedRepresentativePowerOfAttorney"] = billingCompanyProfile.AuthorizedRepresentativePowerOfAttorney;
                // With no profile manager, both manager keys are set to null instead of being
                // skipped.
                parameters["CompanyManagerFullName"] = billingCompanyProfile.ProfileManager?.FullName;
                parameters["CompanyManagerLastNameWithInitials"] = billingCompanyProfile.ProfileManager?.LastNameWithInitials;
                // Each custom field adds one key made of a prefix and the field code; for example,
                // code VIP gives Company_VIP. If two values share a code, the later one overwrites
                // the earlier.
                if (billingCompanyProfile?.CustomFieldValues != null)
                {
                    foreach (CustomFieldValueViewModel clientCustomFieldValue in billingCompanyProfile.CustomFieldValues)
                    {
                        parameters["Company_" + clientCustomFieldValue.CustomField.Code] = clientCustomFieldValue.GetValueBasedOnFieldType(false);
                    }
                }
            }

            // Mirrors the billing company block with the PayingCompany prefix. The prefixes keep
            // the two sets of keys apart even when both profiles carry the same custom field code.
            if (_groupBookingViewModel.PayingCompanyProfileId != null)
            {
                var payingCompanyProfile = _groupBookingViewModel.PayingCompanyProfileId;

                parameters["PayingCompanyName"] = payingCompanyProfile.Name;
                parameters["PayingCompanyGenericNo"] = payingCompanyProfile.GenericNo;
                parameters["PayingCompanyNameOnFolio"] = payingCompanyProfile.NameOnFolio;
                parameters["PayingCompanyLegalAddress"] = payingCompanyProfile.LegalAddress;
                parameters["PayingCompanyPostAddress"] = payingCompanyProfile.PostAddress;
                parameters["PayingCompanyActualAddress"] = payingCompanyProfile.ActualAddress;
                parameters["PayingCompanyContractNumber"] = payingCompanyProfile.ContractNumber;
                parameters["PayingCompanyPhone"] = payingCompanyProfile.Phone;
                parameters["PayingCompanyEmail"] = payingCompanyProfile.Email;
                parameters["PayingCompanyFax"] = payingCompanyProfile.Fax;
                parameters["PayingCompanyNotes"] = payingCompanyProfile.Notes;
                parameters["PayingCompanyTaxIdentificationNumber"] = payingCompanyProfile.TaxIdentificationNumber;
                parameters["PayingCompanyKpp"] = payingCompanyProfile.Kpp;
                parameters["PayingCompanyOgrn"] = payingCompanyProfile.Ogrn;
                parameters["PayingCompanyOkpo"] = payingCompanyProfile.Okpo;
                parameters["PayingCompanyOkved"] = payingCompanyProfile.Okved;
                parameters["PayingCompanyBankName"] = payingCompanyProfile.BankName;
                parameters["PayingCompanyBankBic"] = payingCompanyProfile.BankBic;
                parameters["PayingCompanyPaymentAccount"] = payingCompanyProfile.PaymentAccount;
                parameters["PayingCompanyCorrespondentAccount"] = payingCompanyProfile.CorrespondentAccount;
                parameters["PayingCompanyAuthDocumentBase"] = payingCompanyProfile.AuthDocumentBase;
                parameters["PayingCompanyAuthorizedRepresentative"] = payingCompanyProfile.AuthorizedRepresentative;
                parameters["PayingCompanyAuthorizedRepresentativePosition"] = payingCompanyProfile.AuthorizedRepresentativePosition;
                parameters["PayingCompanyAuthorizedRepresentativePowerOfAttorney"] = payingCompanyProfile.AuthorizedRepresentativePowerOfAttorney;
                parameters["PayingCompanyManagerFullName"] = payingCompanyProfile.ProfileManager?.FullName;
                parameters["PayingCompanyManagerLastNameWithInitials"] = payingCompanyProfile.ProfileManager?.LastNameWithInitials;
                
                if (payingCompanyProfile?.CustomFieldValues != null)
                {
                    foreach (CustomFieldValueViewModel clientCustomFieldValue in payingCompanyProfile.CustomFieldValues)
                    {
                        // The same overwrite rule applies, so the last value for a duplicated code
                        // wins under the PayingCompany_ prefix.
                        parameters["PayingCompany_" + clientCustomFieldValue.CustomField.Code] = clientCustomFieldValue.GetValueBasedOnFieldType(false);
                    }
                }
            }
            
            return parameters;
        }

        /// <summary>
        /// Flattens one quota contract item into strings, numbers and dates for the report. Several
        /// obsolete properties are filled with the same values as their replacements, so layouts
        /// that bind to either name print the same data.
        /// </summary>
        private class PrintableQuotaItemDto
        {
            public PrintableQuotaItemDto(QuotaItemViewModel quotaItemViewModel)
            {
                DateFrom = quotaItemViewModel.DateRange.DateTimeFrom;
                DateTo = quotaItemViewModel.DateRange.DateTimeTo;
                DateRange = quotaItemViewModel.DateRange.DatesStr;
                // A null room count becomes 1. Items reached through GetReportData have already
                // passed the non-null filter there.
                RoomCount = quotaItemViewModel.Layout.RoomCount ?? 1;
                // The obsolete RoomType carries the room type code, the same value as
                // RoomTypeCode.
                RoomType = quotaItemViewModel.RoomType.Code;
                RoomTypeCode = quotaItemViewModel.RoomType.Code;
                RoomTypeName = quotaItemViewModel.RoomType.Name;
                RoomTypeComment = quotaItemViewModel.RoomType.Comment;
                RateCode = quotaItemViewModel.Rate?.Code;
                RateName = quotaItemViewModel.Rate?.Name;
                // When Packages is null, the three package strings stay null. An empty collection
                // gives empty strings. Names and codes are joined with a comma and a space, so
                // packages A and B give "A, B".
                if (quotaItemViewModel.Packages != null)
                {
                    PackageNames = string.Join(", ", quotaItemViewModel.Packages.Select(p => p.Name));
                    PackageCodes = string.Join(", ", quotaItemViewModel.Packages.Select(p => p.Code));
                    Packages = PackageNames;
                }
                // Price and RatePrice are dereferenced directly and must be set. FactPrice and
                // FactRatePrice fall back to zero when they are missing.
                LocalCurrencyAmount = quotaItemViewModel.Price.Amount;
                FactPrice = quotaItemViewModel.FactPrice?.Amount ?? decimal.Zero;
                FactRatePrice = quotaItemViewModel.FactRatePrice?.Amount ?? decimal.Zero;
                RateCurrencyCode = quotaItemViewModel.RatePrice.Currency?.Code;
                RateCurrencySign = quotaItemViewModel.RatePrice.CurrencySign;
                RateAmount = quotaItemViewModel.RatePrice.Amount;
                // Tax falls back to zero when the item has no model or the model's tax amount is
                // null.
                TaxAmount = quotaItemViewModel?.Model?.PriceIncludedTaxAmount ?? decimal.Zero;

                // The obsolete RoomGuests and LayoutString both hold the same layout text.
                RoomGuests = quotaItemViewModel.Layout.ToString();
                LayoutString = quotaItemViewModel.Layout.ToString();

                AdultCount = quotaItemViewModel.Layout.AdultCount;
                Child1Count = quotaItemViewModel.Layout.Child1Count;
                Child2Count = quotaItemViewModel.Layout.Child2Count;
                Child3Count = quotaItemViewModel.Layout.Child3Count;
                Child4Count = quotaItemViewModel.Layout.Child4Count;
                Child5Count = quotaItemViewModel.Layout.Child5Count;

                // The seven company fields are filled only when the item's model has a company
                // profile; otherwise they stay null.
                if (quotaItemViewModel.Model?.CompanyProfile != null)
                {
                    CompanyName = quotaItemViewModel.Model.CompanyProfile.Name;
                    CompanyGenericNo = quotaItemViewModel.Model.CompanyProfile.GenericNo;
                    CompanyNameOnFolio = quotaItemViewModel.Model.CompanyProfile.NameOnFolio;
                    CompanyLegalAddress = quotaItemViewModel.Model.CompanyProfile.LegalAddress;
                    CompanyPostAddress = quotaItemViewModel.Model.CompanyProfile.PostAddress;
                    CompanyTaxIdentificationNumber = quotaItemViewModel.Model.CompanyProfile.TaxIdentificationNumber;
                    CompanyContractNumber = quotaItemViewModel.Model.CompanyProfile.ContractNumber;
                }

                // Without a discount, DiscountCode is null and the nullable DiscountPercent stays
                // null rather than zero.
                if (quotaItemViewModel.Discount != null)
                {
                    DiscountCode = quotaItemViewModel.Discount.Code;
                    DiscountPercent = quotaItemViewModel.Discount.DiscountAmountPercents;
                }
            }

            public DateTime DateFrom { get; set; }
            public DateTime DateTo { get; set; }
            public string DateRange { get; set; }
            public int RoomCount { get; set; }
            [Obsolete]
            public string RoomType { get; set; }
            public string RoomTypeCode { get; set; }
            public string RoomTypeName { get; set; }
            public string RoomTypeComment { get; set; }
            public string RateCode { get; set; }
            public string RateName { get; set; }
            [Obsolete]
            public string Packages { get; set; }
            public string PackageCodes { get; set; }
            /// <summary>
            /// This is a get-only auto-property, so it can be assigned only in the constructor
            /// above.
            /// </summary>
            public string PackageNames { get; }
            public decimal TaxAmount { get; set; }
            public decimal LocalCurrencyAmount { get; set; }
            public decimal FactPrice { get; set; }
            public decimal FactRatePrice { get; set; }
            /// <summary>
            /// These three currency values have private setters and are fixed by the constructor,
            /// unlike most other properties here.
            /// </summary>
            public string RateCurrencyCode { get; private set; }
            public string RateCurrencySign { get; private set; }
            public decimal RateAmount { get; private set; }
            [Obsolete]
            public string RoomGuests { get; set; }
            public string LayoutString { get; set; }
            public int AdultCount { get; set; }
            public int Child1Count { get; set; }
            public int Child2Count { get; set; }
            public int Child3Count { get; set; }
            public int Child4Count { get; set; }
            public int Child5Count { get; set; }

            public string CompanyName { get; set; }
            public string CompanyGenericNo { get; set; }
            public string CompanyNameOnFolio { get; set; }
            public string CompanyLegalAddress { get; set; }
            public string CompanyPostAddress { get; set; }
            public string CompanyTaxIdentificationNumber { get; set; }
            public string CompanyContractNumber { get; set; }
            public string DiscountCode { get; set; }
            public decimal? DiscountPercent { get; set; }
        }
    }
}
