/*
 * Dialog view models for picking which of several profiles is kept as the main one when merging.
 * The generic base copies the given profiles into its own collection and preselects the first one,
 * and the guest and company classes only fix the profile type.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles;
using Quirco.Common.Mvvm.Dialogs;

namespace Torvitro.HMS.Desktop.ClientsModule.Common
{
    public class SelectMainProfileDialogViewModel<TViewModel> : ConfirmDialogViewModel
    {
        private ObservableCollection<TViewModel> _allProfiles;

        /// <summary>
        /// The message goes to the base along with a null final argument. A null profile sequence
        /// throws from the ObservableCollection constructor, and an empty one leaves
        /// SelectedProfile at its default.
        /// </summary>
        public SelectMainProfileDialogViewModel(string title, string message, string btnOkText, string btnCancelText, IEnumerable<TViewModel> allProfiles)
            : base(title, message, btnOkText, btnCancelText, null)
        {
            _allProfiles = new ObservableCollection<TViewModel>(allProfiles);
            SelectedProfile = _allProfiles.FirstOrDefault();
        }

        public TViewModel SelectedProfile { get; set; }

        public ObservableCollection<TViewModel> AllProfiles
        {
            // Falls back to a new empty collection if the field is null.
            get { return _allProfiles ?? (_allProfiles = new ObservableCollection<TViewModel>()); }
        }

    }

    public class SelectMainGuestProfileDialogViewModel : SelectMainProfileDialogViewModel<GuestProfileViewModel>
    {
        public SelectMainGuestProfileDialogViewModel(string title, string message, string btnOkText, string btnCancelText, ObservableCollection<GuestProfileViewModel> allProfiles)
            : base(title, message, btnOkText, btnCancelText, allProfiles)
        {
        }
    }

    public class SelectMainCompanyProfileDialogViewModel : SelectMainProfileDialogViewModel<CompanyProfileViewModel>
    {
        public SelectMainCompanyProfileDialogViewModel(string title, string message, string btnOkText, string btnCancelText, ObservableCollection<CompanyProfileViewModel> allProfiles)
            : base(title, message, btnOkText, btnCancelText, allProfiles)
        {
        }
    }
}
