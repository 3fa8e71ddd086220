/*
 * Supplies a guest profile to printable forms by extending the shared profile form DTO. The short
 * constructor takes the guest's folio transactions and forwards to the full one, which hands the
 * profile to the base and keeps it for the overrides. GetReportData adds a structured guest
 * snapshot on top of the base data. GetFormParameters adds flat named values for the guest's name,
 * contacts, document and visa.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.ClientsModule.Common;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Reporting;

namespace Torvitro.HMS.Desktop.ClientsModule.GuestProfiles.PrintableForms
{
    public class GuestProfilePrintableFormDto : ProfilePrintableFormDto
    {
        private readonly GuestProfileViewModel _guestProfile;
        /// <summary>
        /// Transactions are taken from the guest's folio; when the profile has no folio, the base
        /// receives null.
        /// </summary>
        public GuestProfilePrintableFormDto(
            PrintableFormViewModel printableFormViewModel,
            ViewModelContext context,
            IReportFactory reportFactory,
            GuestProfileViewModel guestProfile,
            bool printGroupContents,
            ObservableCollection<FolioPocketViewModel> selectedPockets = null)
            : this(printableFormViewModel, context, reportFactory, guestProfile, guestProfile.Folio?.Transactions, printGroupContents, selectedPockets)
        {
        }

        /// <summary>
        /// The guest profile fills both profile parameters of the base constructor.
        /// </summary>
        public GuestProfilePrintableFormDto(
            PrintableFormViewModel printableFormViewModel,
            ViewModelContext context,
            IReportFactory reportFactory,
            GuestProfileViewModel guestProfile,
            IEnumerable<TransactionViewModel> transactions,
            bool printGroupContents,
            ObservableCollection<FolioPocketViewModel> selectedPockets)
            : base(printableFormViewModel, context, reportFactory, guestProfile, transactions, guestProfile, printGroupContents, selectedPockets)
        {
            _guestProfile = guestProfile;
        }

        public override Dictionary<string, object> GetReportData()
        {
            var data = base.GetReportData();
            // Assigned by indexer, so it replaces any entry the base data already held under this
            // key.
            data["PrintableGuestProfileInfoDto"] = new PrintableGuestProfileInfoDto(Context.Dictionaries, _guestProfile);

            return data;
        }

        public override Dictionary<string, object> GetFormParameters()
        {
            var dic = base.GetFormParameters();

            // These values are written by indexer after the base parameters are built, so they
            // override base entries with the same names.
            dic["GenericNo"] = _guestProfile.GenericNo; 
            dic["FullName"] = _guestProfile.FullNameNoTitle;
            dic["Title"] = _guestProfile.Title;
            dic["LastName"] = _guestProfile.LastName;
            dic["FirstName"] = _guestProfile.FirstName;
            dic["MiddleName"] = _guestProfile.MiddleName;
            dic["BirthDate"] = _guestProfile.BirthDate;
            dic["Sex"] = _guestProfile.Sex;
            // Age is written only when it is known; otherwise the key keeps whatever the base set,
            // or is absent.
            if (_guestProfile.Age.HasValue)
            {
                dic["Age"] = _guestProfile.Age.Value;
            }

            dic["HomeAddress"] = _guestProfile.FullAddress;
            dic["LanguageCode"] = _guestProfile.Language == null ? string.Empty : _guestProfile.Language.Code;
            // The first phone in the list is used; an empty phone list gives an empty string.
            dic["Phone"] = _guestProfile.Phones.Any() ? _guestProfile.Phones.First().PhoneNumber : string.Empty;
            dic["Email"] = _guestProfile.Email;

            dic["BirthPlace"] = _guestProfile.BirthAddress;

            // The text document fields become an empty string when the document data or its type
            // is missing. The date and department code fields below become null instead.
            dic["DocumentType"] = _guestProfile.DocumentData == null ? string.Empty :
                _guestProfile.DocumentData.DocumentType == null ? string.Empty : _guestProfile.DocumentData.DocumentType.Name;
            dic["DocumentNumber"] = _guestProfile.DocumentData == null ? string.Empty : _guestProfile.DocumentData.DocumentNumber;
            dic["DocumentSeries"] = _guestProfile.DocumentData == null ? string.Empty : _guestProfile.DocumentData.DocumentSeries;
            dic["DocumentIssuerInfo"] = _guestProfile.DocumentData == null ? string.Empty : _guestProfile.DocumentData.IssuerInfo;
            dic["DocumentIssueDate"] = _guestProfile.DocumentData?.IssueDate;
            dic["DocumentExpirationDate"] = _guestProfile.DocumentData?.ExpirationDate;
            dic["DocumentRegistrationDate"] = _guestProfile.DocumentData?.RegistrationDate;
            dic["DocumentDepartmentCode"] = _guestProfile.DocumentData?.AuthorityOrganCode;

            // The visa follows the same pattern: an empty string when either the visa data or the
            // visa type is missing.
            dic["VisaType"] = _guestProfile.VisaData == null ? string.Empty :
                _guestProfile.VisaData.VisaType == null ? string.Empty : _guestProfile.VisaData.VisaType.Name;
            return dic;
        }

    }
}
