/*
 * Builds the two dictionaries a booking's printable form hands to reporting, on top of what the
 * folio-owner base form already supplies. GetReportData starts from the base data and adds lists
 * of printable DTOs for guests, agents, timelines, packages, services, split reservations and a
 * combined folio summary. GetFormParameters starts from the base parameters and adds flat named
 * values for the main guest, the company and paying company profiles, room, guarantee, folio
 * totals and dates. AddTimelineParameters adds prefixed rate and room type values for one
 * timeline. Every value is read from the BookingViewModel given to the constructor, at the moment
 * each method runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.PrintableDtos;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Clients;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Folio;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Reservation;
using Torvitro.HMS.Desktop.BookingModule.Booking.Timelines;
using Torvitro.HMS.Desktop.BookingModule.Shared;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.PrintableForm;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Reporting;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.PrintableForms
{
    public class BookingPrintableFormDto : FolioOwnerPrintableFormDto
    {
        /// <summary>
        /// Typed reference to the booking, kept so the booking-specific members below can be read;
        /// the base class receives the same object as a more general type.
        /// </summary>
        private readonly BookingViewModel _bookingViewModel;

        /// <summary>
        /// The booking view model is passed to the base constructor twice, filling two of its
        /// parameters, together with the folio pockets chosen for printing.
        /// </summary>
        public BookingPrintableFormDto(PrintableFormViewModel printableFormViewModel, ViewModelContext context,
            IReportFactory reportFactory, BookingViewModel bookingViewModel, 
            ObservableCollection<FolioPocketViewModel> selectedPockets)
            : base(printableFormViewModel, context, reportFactory, bookingViewModel, bookingViewModel, selectedPockets)
        {
            _bookingViewModel = bookingViewModel;
        }
             
        /// <summary>
        /// Collection data for the report: keys are assigned through the indexer, so any entry the
        /// base already put under the same key is replaced rather than rejected.
        /// </summary>
        public override Dictionary<String, Object> GetReportData()
        {
            var result = base.GetReportData();

            // MainGuest is dereferenced without a null check, so a booking must have a main guest
            // before printing. The same applies throughout GetFormParameters.
            result["MainGuest"] = new PrintableGuestDto(_bookingViewModel.Dictionaries,
                _bookingViewModel.MainGuest.Model, null);
            result["PrintableGuestInfoDto"] =
                _bookingViewModel.ReservationGuests.Select(g => new PrintableGuestExtDto(_bookingViewModel.Dictionaries,
                    g.Model, null)).ToList();
            // When ReservationAgents is null, this entry is stored as null rather than an empty
            // list. Agents whose Model is null are dropped.
            result["PrintableReservationAgentDto"] = _bookingViewModel.ReservationAgents?
                .Where(a => a.Model != null)
                .Select(a => new PrintableReservationAgentDto(_bookingViewModel.Dictionaries, a.Model)).ToList();
            result["PrintableReservationTimelineDto"] =
                _bookingViewModel.Timeline.Items.Select(a => new PrintableReservationTimelineDto(a)).ToList();
            // Packages and services are flattened across every timeline, and each DTO is paired
            // with the timeline it came from. For example, timelines with 2 and 1 packages give 3
            // package DTOs. A timeline whose Packages or ServiceItems is null simply adds nothing.
            var reservationPackagesDto = new List<PrintableReservationPackagesDto>();
            var receptionServiceDto = new List<PrintableReservationServiceDto>();
            foreach (var timeline in _bookingViewModel.Timeline.Items)
            {
                if (timeline.Packages != null)
                    reservationPackagesDto.AddRange(timeline.Packages.Select(a => new PrintableReservationPackagesDto(timeline, a)));

                if (timeline.ServiceItems != null)
                    receptionServiceDto.AddRange(timeline.ServiceItems.Select(a => new PrintableReservationServiceDto(timeline, a)));
            }

            result["PrintableReservationPackagesDto"] = reservationPackagesDto;
            result["PrintableReservationServiceDto"] = receptionServiceDto;
            // Printing context carries the dictionaries and the profile of the user currently
            // signed in.
            result["Context"] = new PrintableContextDto(Context.Dictionaries, Context.SecurityContext.CurrentPrincipal.UserProfile);

            // The booking-level company and paying company profiles are copied onto each split
            // reservation's Reservation before those reservations are mapped below, so the mapping
            // sees the booking's profiles. The models stay changed after this method returns.
            foreach (var booking in _bookingViewModel.SplitReservations)
            {
                booking.Model.Reservation.CompanyProfile = booking.Model.CompanyProfile;
                booking.Model.Reservation.PayingCompanyProfile = booking.Model.PayingCompanyProfile;
            }
            result["Reservations"] =
                _bookingViewModel.SplitReservations.Select(sr => new PrintableReservationDto(Context.Dictionaries, sr.Model.Reservation)).ToList();
            // One summary is built over the folios of all split reservations together, rather than
            // one summary per reservation.
            result["FolioSummary"] = MultiPrintableFolioDto.Map(Context.Dictionaries, 
                _bookingViewModel.SplitReservations.Select(sr => sr.Model.Reservation.Folio).ToArray());

            return result;
        }

        /// <summary>
        /// Flat parameters for the form. Most keys are always written, even when their value is
        /// null, so a template can rely on the key being present.
        /// </summary>
        public override Dictionary<String, object> GetFormParameters()
        {
            var result = base.GetFormParameters();

            result["ReservationId"] = _bookingViewModel.Id.ToString();
            result["ReservationCreatedDate"] = _bookingViewModel.CreatedDate;
            // DateTime.Now is local machine time, taken when the parameters are built.
            result["CurrentDate"] = DateTime.Now;
            result["GuestTitle"] = _bookingViewModel.MainGuest.Title;
            result["GuestFullName"] = _bookingViewModel.MainGuest.FullNameNoTitle;
            result["GuestLastName"] = _bookingViewModel.MainGuest.LastName;
            result["GuestFirstName"] = _bookingViewModel.MainGuest.FirstName;
            result["GuestMiddleName"] = _bookingViewModel.MainGuest.MiddleName;
            result["GuestSex"] = _bookingViewModel.MainGuest.Sex;
            result["GuestBirthDate"] = _bookingViewModel.MainGuest.BirthDate;
            result["GuestHomeAddress"] = _bookingViewModel.MainGuest.FullAddress;
            result["GuestBirthAddress"] = _bookingViewModel.MainGuest.BirthAddress;
            // Only the first phone in the guest's list is printed. With no phones, an empty string
            // is stored rather than null.
            result["GuestPhone"] = _bookingViewModel.MainGuest.Phones.Any() 
                ? _bookingViewModel.MainGuest.Phones.First().PhoneNumber 
                : string.Empty;
            result["GuestEmail"] = _bookingViewModel.MainGuest.Email;
            result["GuestBirthPlace"] = _bookingViewModel.MainGuest.BirthPlaceString;
            // A missing language gives an empty string, while the other optional guest fields
            // below give null through the ?. operator.
            result["GuestLanguageCode"] = _bookingViewModel.MainGuest.Language == null
                ? string.Empty
                : _bookingViewModel.MainGuest.Language.Code;
            result["GuestVisitPurpose"] = _bookingViewModel.MainGuest.VisitPurpose?.Name;
            result["GuestDocumentType"] = _bookingViewModel.MainGuest.DocumentData?.DocumentType?.Name;
            result["GuestDocumentNumber"] = _bookingViewModel.MainGuest.DocumentData?.DocumentNumber;
            result["GuestDocumentSeries"] = _bookingViewModel.MainGuest.DocumentData?.DocumentSeries;
            result["GuestDocumentIssuerInfo"] = _bookingViewModel.MainGuest.DocumentData?.IssuerInfo;
            result["GuestDocumentIssueDate"] = _bookingViewModel.MainGuest.DocumentData?.IssueDate;
            result["VisaType"] = _bookingViewModel.MainGuest.VisaData?.VisaType?.Name;
            result["CrsAccount"] = _bookingViewModel.CrsAccount;

            // Each guest custom field becomes its own key built from the field code. For example,
            // code LOYALTY gives GuestCustomField_LOYALTY. Two fields with the same code leave
            // only the later value.
            foreach (var customField in _bookingViewModel.MainGuest.CustomFieldValues)
            {
                result["GuestCustomField_" + customField.CustomField.Code] = customField.GetValueBasedOnFieldType();

                // ExternalValue fields that hold a number also get a second key with a _String
                // suffix, holding the number formatted by RusCurrency.FormatNumber after
                // conversion to double.
                if (customField.CustomField.CustomFieldType == CustomFieldType.ExternalValue
                    && customField.NumberValue.HasValue)
                {
                    result["GuestCustomField_" + customField.CustomField.Code + "_String"] = RusCurrency.FormatNumber((double)customField.NumberValue.Value); 
                }
            }

            // With no company profile, every Company key below is still written as null. The same
            // holds for PayingCompany with cp2.
            var cp = _bookingViewModel.CompanyProfileId;
            result["CompanyName"] = cp?.Name;
            result["CompanyGenericNo"] = cp?.GenericNo;
            result["CompanyNameOnFolio"] = cp?.NameOnFolio;
            result["CompanyPostAddress"] = cp?.PostAddress;
            result["CompanyLegalAddress"] = cp?.LegalAddress;
            result["CompanyActualAddress"] = cp?.ActualAddress;
            result["CompanyContractNumber"] = cp?.ContractNumber;
            result["CompanyPhone"] = cp?.Phone;
            result["CompanyEmail"] = cp?.Email;
            result["CompanyFax"] = cp?.Fax;
            result["CompanyNotes"] = cp?.Notes;
            result["CompanyTaxIdentificationNumber"] = cp?.TaxIdentificationNumber;
            result["CompanyKpp"] = cp?.Kpp;
            result["CompanyOgrn"] = cp?.Ogrn;
            result["CompanyOkpo"] = cp?.Okpo;
            result["CompanyOkved"] = cp?.Okved;
            result["CompanyBankName"] = cp?.BankName;
            result["CompanyBankBic"] = cp?.BankBic;
            result["CompanyPaymentAccount"] = cp?.PaymentAccount;
            result["CompanyCorrespondentAccount"] = cp?.CorrespondentAccount;
            result["CompanyAuthDocumentBase"] = cp?.AuthDocumentBase;
            result["CompanyAuthorizedRepresentative"] = cp?.AuthorizedRepresentative;
            result["CompanyAuthorizedRepresentativePosition"] = cp?.AuthorizedRepresentativePosition;
            result["CompanyAuthorizedRepresentativePowerOfAttorney"] = cp?.AuthorizedRepresentativePowerOfAttorney;
            result["CompanyManagerFullName"] = cp?.ProfileManager?.FullName;
            result["CompanyManagerLastNameWithInitials"] = cp?.ProfileManager?.LastNameWithInitials;

            // Company custom fields use the Company_ prefix and are skipped when the profile or
            // its list is null.
            if (cp?.CustomFieldValues != null)
            {
                foreach (var customField in cp.CustomFieldValues)
                    result["Company_" + customField.CustomField.Code] = customField.GetValueBasedOnFieldType();
            }

            var cp2 = _bookingViewModel.PayingCompanyProfileId;
            result["PayingCompanyName"] = cp2?.Name;
            result["PayingCompanyGenericNo"] = cp2?.GenericNo;
            result["PayingCompanyNameOnFolio"] = cp2?.NameOnFolio;
            result["PayingCompanyPostAddress"] = cp2?.PostAddress;
            result["PayingCompanyLegalAddress"] = cp2?.LegalAddress;
            result["PayingCompanyActualAddress"] = cp2?.ActualAddress;
            result["PayingCompanyContractNumber"] = cp2?.ContractNumber;
            result["PayingCompanyPhone"] = cp2?.Phone;
            result["PayingCompanyEmail"] = cp2?.Email;
            result["PayingCompanyFax"] = cp2?.Fax;
            result["PayingCompanyNotes"] = cp2?.Notes;
            result["PayingCompanyTaxIdentificationNumber"] = cp2?.TaxIdentificationNumber;
            result["PayingCompanyKpp"] = cp2?.Kpp;
            result["PayingCompanyOgrn"] = cp2?.Ogrn;
            result["PayingCompanyOkpo"] = cp2?.Okpo;
            result["PayingCompanyOkved"] = cp2?.Okved;
            result["PayingCompanyBankName"] = cp2?.BankName;
            result["PayingCompanyBankBic"] = cp2?.BankBic;
            result["PayingCompanyPaymentAccount"] = cp2?.PaymentAccount;
            result["PayingCompanyCorrespondentAccount"] = cp2?.CorrespondentAccount;
            result["PayingCompanyAuthDocumentBase"] = cp2?.AuthDocumentBase;
            result["PayingCompanyAuthorizedRepresentative"] = cp2?.AuthorizedRepresentative;
            result["PayingCompanyAuthorizedRepresentativePosition"] = cp2?.AuthorizedRepresentativePosition;
            result["PayingCompanyAuthorizedRepresentativePowerOfAttorney"] =
                cp2?.AuthorizedRepresentativePowerOfAttorney;
            result["PayingCompanyManagerFullName"] = cp2?.ProfileManager?.FullName;
            result["PayingCompanyManagerLastNameWithInitials"] = cp2?.ProfileManager?.LastNameWithInitials;

            // Paying company custom fields use the PayingCompany_ prefix, so they cannot collide
            // with the Company_ keys above.
            if (cp2?.CustomFieldValues != null)
            {
                foreach (var customField in cp2.CustomFieldValues)
                    result["PayingCompany_" + customField.CustomField.Code] = customField.GetValueBasedOnFieldType();
            }
            result["FolioNumber"] = _bookingViewModel.GenericNo;
            result["Status"] = _bookingViewModel.Status.Name;
            result["Notes"] = _bookingViewModel.Notes;
            // StayInfo and its Layout are read without null checks and must be set. LayoutString
            // is the layout's ToString text, while the other keys expose its separate counts.
            result["LayoutString"] = _bookingViewModel.StayInfo.Layout.ToString();
            result["LayoutTotal"] = _bookingViewModel.StayInfo.Layout.Total;
            result["AdultCount"] = _bookingViewModel.StayInfo.Layout.AdultCount;
            result["Children1Count"] = _bookingViewModel.StayInfo.Layout.Child1Count;
            result["Children2Count"] = _bookingViewModel.StayInfo.Layout.Child2Count;
            result["Children3Count"] = _bookingViewModel.StayInfo.Layout.Child3Count;
            result["Children4Count"] = _bookingViewModel.StayInfo.Layout.Child4Count;
            result["Children5Count"] = _bookingViewModel.StayInfo.Layout.Child5Count;
            result["PutOnExtraBed"] = _bookingViewModel.StayInfo.Layout.PutOnExtraBed;
            result["ActualRoomNo"] = _bookingViewModel.ActualRoom?.Name;
            result["ActualRoomName"] = _bookingViewModel.ActualRoom?.Name;
            result["ActualRoomCode"] = _bookingViewModel.ActualRoom?.Code;

            // Unlike most keys, this one is added only when the room has a max guest count, so
            // templates must cope with it being absent.
            if (_bookingViewModel.ActualRoom?.MaxGuestCount != null)
            {
                result["ActualRoomMaxGuestCount"] = _bookingViewModel.ActualRoom.MaxGuestCount.Value;
            }

            // Climbs the location tree to the topmost ancestor. For example, room to floor to
            // building gives the building. It stays null when there is no room or location, and
            // the parent chain must end for the loop to stop.
            var actualRootLoc = _bookingViewModel.ActualRoom?.Location;
            while (actualRootLoc?.ParentLocation != null)
                actualRootLoc = actualRootLoc?.ParentLocation;

            result["ActualRootLocationCode"] = actualRootLoc?.Code;
            result["ActualRootLocationName"] = actualRootLoc?.Name;
            result["ActualRoomType"] = _bookingViewModel.ActualRoomType?.Name;
            result["ActualRoomTypeCode"] = _bookingViewModel.ActualRoomType?.Code;
            result["ActualRoomTypeName"] = _bookingViewModel.ActualRoomType?.Name;
            result["ActualRoomTypeComment"] = _bookingViewModel.ActualRoomType?.Comment;
            result["ActualRoomTypeCategoryCode"] = _bookingViewModel.ActualRoomType?.RoomTypeCategory?.Code;
            result["ActualRoomTypeCategoryName"] = _bookingViewModel.ActualRoomType?.RoomTypeCategory?.Name;
            result["Guarantee"] = _bookingViewModel.GuaranteeKind?.Name;
            result["GuaranteeCode"] = _bookingViewModel.GuaranteeKind?.Code;
            result["GuaranteeDepositAmount"] = _bookingViewModel.DepositAmount;
            result["GuaranteeDepositDue"] = _bookingViewModel.DepositDue;
            result["GuaranteeReservationGuaranteed"] = _bookingViewModel.GuaranteeKind?.ReservationGuaranteed;

            // Totals are added only when the folio and its transaction list exist; otherwise none
            // of these four keys is present.
            if (_bookingViewModel.Folio?.Transactions != null)
            {
                // Only revenue transactions count. For example, a revenue stay charge of 100 and a
                // revenue minibar charge of 20 alongside a non-revenue payment give TotalSum 120
                // and TotalStaySum 100.
                result["TotalSum"] =
                    _bookingViewModel.Folio.Transactions.Where(t => t.TransactionCode.IsRevenue)
                        .Sum(t => t.LocalCurrencyAmount);
                result["TotalSumWithTax"] =
                    _bookingViewModel.Folio.Transactions.Where(r => r.TransactionCode.IsRevenue)
                        .Sum(t => t.LocalCurrencyAmountWithTax);
                result["TotalStaySum"] = _bookingViewModel.Folio.Transactions.Where(t => t.TransactionCode.IsRevenue
                                                                                         &&
                                                                                         t.TransactionCode
                                                                                             .TransactionType
                                                                                             .SystemCode ==
                                                                                         TransactionType.SysStay)
                    .Sum(t => t.LocalCurrencyAmount);
                // Same stay-only filter as TotalStaySum, but it sums IncludedTaxAmountWithChildren
                // instead of the amount.
                result["TotalStayIncludedTaxAmount"] = _bookingViewModel.Folio.Transactions.Where(t => t.TransactionCode.IsRevenue
                                                                                                       &&
                                                                                                       t.TransactionCode
                                                                                                           .TransactionType
                                                                                                           .SystemCode ==
                                                                                                       TransactionType.SysStay)
                    .Sum(t => t.IncludedTaxAmountWithChildren);
            }
            result["ArrivalDate"] = _bookingViewModel.StayInfo.DateRange.DateFrom;
            // Time parts are split out of the planned range ends, while the Actual keys come from
            // separate fact date-time values.
            result["ArrivalTime"] = _bookingViewModel.StayInfo.DateRange.DateFrom.TimeOfDay;
            result["ArrivalDateTimeActual"] = _bookingViewModel.FactArrivalDateTime;
            result["DepartureDate"] = _bookingViewModel.StayInfo.DateRange.DateTo;
            result["DepartureTime"] = _bookingViewModel.StayInfo.DateRange.DateTo.TimeOfDay;
            result["DepartureDateTimeActual"] = _bookingViewModel.FactDepartureDateTime;
            result["StayDuration"] = _bookingViewModel.StayInfo.DateRange.UnitsCount;
            result["StayChargeUnit"] = _bookingViewModel.StayInfo.DateRange.StayChargeUnit.Code;

            // Takes the first Stay-type timeline in the reservation's stored order for the
            // FirstDay prefix. If none exists, no FirstDay keys are written.
            var firstTimeline = _bookingViewModel.Model.Reservation.Timelines.FirstOrDefault(t => t.StayType == StayDateRangeType.Stay);
            if (firstTimeline != null)
                AddTimelineParameters("FirstDay", result, firstTimeline);

            // CurrentDay keys come from whatever timeline GetCurrentTimeline returns and are
            // omitted when it returns null. They can describe the same timeline as FirstDay.
            var currentTimeline = _bookingViewModel.Model.Reservation.GetCurrentTimeline();
            if (currentTimeline != null)
                AddTimelineParameters("CurrentDay", result, currentTimeline);

            // The hyperlink is published under two key spellings, and only when non-empty.
            if (!string.IsNullOrEmpty(_bookingViewModel.OnlinePaymentHyperLink))
            {
                result["AquiringPaymentHyperlink"] = _bookingViewModel.OnlinePaymentHyperLink;
                result["AcquiringPaymentHyperlink"] = _bookingViewModel.OnlinePaymentHyperLink; //typo fix for template
            }

            return result;
        }

        /// <summary>
        /// Writes one timeline's stay price, rate, layout, room type and package values under keys
        /// starting with prefix, such as FirstDayRateCode. It resolves ids through the booking's
        /// dictionaries.
        /// </summary>
        private void AddTimelineParameters(string prefix, Dictionary<String, object> result, ReservationTimeline timeline)
        {
            var dics = _bookingViewModel.Dictionaries;

            // Rate, room type, category and both currencies are dereferenced without checks, so
            // each id must resolve in its dictionary. The category is found through the room type,
            // not through the timeline.
            var rate = dics.Rate.Get(timeline.RateId);
            var roomType = dics.RoomType.Get(timeline.SharedTimeline.RoomTypeId);
            var roomTypeCategory = dics.RoomTypeCategory.Get(roomType.RoomTypeCategoryId);

            var stayPriceCurrency = dics.Currency.Get(timeline.StayPriceCurrencyId);
            var stayPriceLocalCurrency = dics.Currency.Get(timeline.StayPriceLocalCurrencyId);

            result[prefix + "StayPrice"] = timeline.StayPriceAmount;
            result[prefix + "StayPriceCurrencyNls"] = stayPriceCurrency.NlsCode;
            result[prefix + "StayLocalPrice"] = timeline.StayPriceLocalCurrencyAmount;
            result[prefix + "StayLocalPriceCurrencyNls"] = stayPriceLocalCurrency.NlsCode;
            // A null StayTransactions list gives 0 rather than null.
            result[prefix + "StayIncludedTaxAmount"] = timeline.StayTransactions?.Sum(t => t.IncludedTaxAmount) ?? 0.0m;
            result[prefix + "RateCode"] = rate.Code;
            result[prefix + "RateName"] = rate.Name;
            result[prefix + "Layout"] = timeline.Layout.ToString();
            result[prefix + "RoomTypeName"] = roomType.Name;
            result[prefix + "RoomTypeCode"] = roomType.Code;
            result[prefix + "RoomTypeCategoryName"] = roomTypeCategory.Name;
            result[prefix + "RoomTypeCategoryCode"] = roomTypeCategory.Code;
            result[prefix + "RoomTypeComment"] = roomType.Comment;
            // The stay transaction code comes from the rate's definition, not from the timeline's
            // own transactions.
            result[prefix + "StayTransactionCodeName"] = rate.StayTransactionCode.Name;
            result[prefix + "StayTransactionCodeCode"] = rate.StayTransactionCode.Code;

            // Package codes are joined in timeline order, for example "BRK, SPA". The key is
            // omitted when the timeline has no packages.
            if (timeline.Packages != null && timeline.Packages.Any())
            {
                result[prefix + "Packages"] = String.Join(", ", timeline.Packages.Select(p => dics.Package.Get(p.PackageId).Code));
            }
        }
    }
}
