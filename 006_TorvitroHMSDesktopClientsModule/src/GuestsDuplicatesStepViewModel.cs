/*
 * Backs a wizard step that lists the duplicate guests found for a save request, plus a leading
 * entry for creating a new profile, and records the user's pick in the payload's
 * SelectedProfileId. Unlike the company step, it wraps the duplicates in a new
 * ObservableCollection on first read instead of altering the payload list.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Mvvm.Confirmations;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.ClientsModule
{
    public class GuestsDuplicatesStepViewModel : NotificationsWizardStepViewModel
    {
        private readonly NotificationContainer<GuestProfileSaveRequest> _request;
        private ObservableCollection<GuestProfileDtoViewModel> _duplicates;
        private GuestProfileDtoViewModel _selectedGuestProfile;
        private readonly ViewModelContext _context;

        public ObservableCollection<GuestProfileDtoViewModel> Duplicates
        {
            get
            {
                // Built once and cached, so the placeholder is inserted only once however often
                // the view reads the list.
                if (_duplicates == null)
                {
                    _duplicates = new ObservableCollection<GuestProfileDtoViewModel>(
                        _request.Payload.Duplicates.Select(d => new GuestProfileDtoViewModel(_context, d)));
                    // The placeholder label goes into LastName so it shows as a name, and the
                    // placeholder is given no Id.
                    _duplicates.Insert(0, new GuestProfileDtoViewModel(_context, new GuestProfileDto { LastName = "Create a new profile".Loc() }));
                }
                return _duplicates;
            }
        }

        public GuestProfileDtoViewModel SelectedGuestProfile
        {
            get { return _selectedGuestProfile; }
            set
            {
                _selectedGuestProfile = value;
                // A zero Id becomes null, so no existing guest is chosen and a new profile is
                // meant; any other Id selects that duplicate.
                _request.Payload.SelectedProfileId = value.Id == 0 ? (long?)null : value.Id;
                OnPropertyChanged("SelectedGuestProfile");
            }
        }

        public GuestsDuplicatesStepViewModel(
            NotificationContainer<GuestProfileSaveRequest> request,
            ViewModelContext context
        ):base()
        {
            this._request = request;
            this._context = context;
        }

    }
}
