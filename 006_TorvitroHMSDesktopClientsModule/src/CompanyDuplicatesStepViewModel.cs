/*
 * Backs a wizard step in which the user picks one of the duplicate companies found for a save
 * request or chooses to create a new profile. The choice is written straight back into the request
 * payload's SelectedProfileId.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.ClientsModule
{
    public class CompanyDuplicatesStepViewModel : NotificationsWizardStepViewModel
    {
        private readonly NotificationContainer<CompanyProfileSaveRequest> _request;
        private CompanyProfile _selectedCompanyProfile;

        public List<CompanyProfile> Duplicates { get; set; }

        public CompanyProfile SelectedCompanyProfile
        {
            get { return _selectedCompanyProfile; }
            set
            {
                _selectedCompanyProfile = value;
                // A zero Id becomes null, meaning no existing profile is chosen; the placeholder
                // sets no Id, so picking it takes this branch.
                _request.Payload.SelectedProfileId = value.Id == 0 ? (long?) null : value.Id;
                OnPropertyChanged("SelectedCompanyProfile");
            }
        }

        public CompanyDuplicatesStepViewModel(NotificationContainer<CompanyProfileSaveRequest> request):base()
        {
            this._request = request;
            Duplicates = this._request.Payload.Duplicates;
            // Duplicates is the payload's own list, so this insert changes the request itself and
            // puts the placeholder first.
            Duplicates.Insert(0, new CompanyProfile { Name = "Create a new profile".Loc() });
        }

    }
}
