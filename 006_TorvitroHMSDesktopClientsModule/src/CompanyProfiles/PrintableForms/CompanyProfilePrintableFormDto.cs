/*
 * Supplies a company profile's data to a printable report form by extending the generic profile
 * form. Parameters start from the base set and gain one entry per company field, keyed by the
 * field's name and read from the view model at call time. Report data likewise starts from the
 * base set and gains a commission table only when the profile has commissions.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Clients;
using Torvitro.HMS.Desktop.ClientsModule.Common;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Reporting;


namespace Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles.PrintableForms
{
    public class CompanyProfilePrintableFormDto : ProfilePrintableFormDto
    {
        private readonly CompanyProfileViewModel _companyProfileViewModel;

        public CompanyProfilePrintableFormDto(PrintableFormViewModel printableFormViewModel, ViewModelContext context, IReportFactory reportFactory, CompanyProfileViewModel companyProfileViewModel, IEnumerable<TransactionViewModel> transactions, bool printGroupContents = false, ObservableCollection<FolioPocketViewModel> selectedPockets = null)
            : base(printableFormViewModel, context, reportFactory, companyProfileViewModel, transactions, companyProfileViewModel, printGroupContents, selectedPockets)
        {
            // The same company view model is passed to the base constructor in two positions and
            // is also kept here for the overrides below.
            _companyProfileViewModel = companyProfileViewModel;
        }

        public override Dictionary<string, object> GetFormParameters()
        {
            var parameters = base.GetFormParameters();

            // Assigning through the indexer overwrites any base entry with the same key, where Add
            // would throw on a duplicate key.
            parameters["GenericNo"] = _companyProfileViewModel.GenericNo;
            parameters["Name"] = _companyProfileViewModel.Name;
            parameters["NameOnFolio"] = _companyProfileViewModel.NameOnFolio;
            parameters["PostAddress"] = _companyProfileViewModel.PostAddress;
            parameters["LegalAddress"] = _companyProfileViewModel.LegalAddress;
            parameters["ActualAddress"] = _companyProfileViewModel.ActualAddress;
            parameters["ContractNumber"] = _companyProfileViewModel.ContractNumber;
            parameters["Phone"] = _companyProfileViewModel.Phone;
            parameters["Email"] = _companyProfileViewModel.Email;
            parameters["Fax"] = _companyProfileViewModel.Fax;
            parameters["Notes"] = _companyProfileViewModel.Notes;
            parameters["TaxIdentificationNumber"] = _companyProfileViewModel.TaxIdentificationNumber;
            parameters["Kpp"] = _companyProfileViewModel.Kpp;
            parameters["Ogrn"] = _companyProfileViewModel.Ogrn;
            parameters["Okpo"] = _companyProfileViewModel.Okpo;
            parameters["Okved"] = _companyProfileViewModel.Okved;
            parameters["BankName"] = _companyProfileViewModel.BankName;
            parameters["BankBic"] = _companyProfileViewModel.BankBic;
            parameters["PaymentAccount"] = _companyProfileViewModel.PaymentAccount;
            parameters["CorrespondentAccount"] = _companyProfileViewModel.CorrespondentAccount;
            parameters["AuthDocumentBase"] = _companyProfileViewModel.AuthDocumentBase;
            parameters["AuthorizedRepresentative"] = _companyProfileViewModel.AuthorizedRepresentative;
            parameters["AuthorizedRepresentativePosition"] = _companyProfileViewModel.AuthorizedRepresentativePosition;
            parameters["AuthorizedRepresentativePowerOfAttorney"] = _companyProfileViewModel.AuthorizedRepresentativePowerOfAttorney;

            return parameters;
        }

        public override Dictionary<string, object> GetReportData()
        {
            var reportData = base.GetReportData();

            // The null-conditional check with == true treats a null collection like an empty one;
            // in both cases no CompanyComissions entry is added.
            if (_companyProfileViewModel.CompanyComissions?.Any() == true)
            {
                // Each commission becomes a DTO built from its model and the profile's
                // dictionaries. ToArray evaluates the projection at call time, so later changes to
                // the collection do not change this entry.
                reportData["CompanyComissions"] = _companyProfileViewModel.CompanyComissions.Select(cc => new CompanyComissionDto(cc.Model, _companyProfileViewModel.Dictionaries)).ToArray();
            }

            return reportData;
        }
    }
}
