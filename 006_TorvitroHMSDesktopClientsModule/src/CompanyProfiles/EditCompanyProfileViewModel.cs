/*
 * Edits a single company profile, adding company-directory autofill, a quota list and tab
 * selection on top of the shared company profile view model. Each Name change feeds the DaData
 * company suggestions. Picking a suggestion fills the name, addresses, registration codes and
 * manager contact, asking first unless the profile is new. Quotas are wrapped lazily in a
 * CompanyQuotaListViewModel whose items are the nested CompanyProfileQuotaViewModel. That nested
 * view model uses this profile for its id, context and error handling, and writes updated quotas
 * back into the profile's model. Notifications are mapped to wizard steps by the base class first,
 * then locally.
 */
using System;
using DaData.Client;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Desktop.ClientsModule.Common;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay;
using Torvitro.HMS.Desktop.Common.Booking.Quotas;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.DaData;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;


namespace Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles
{
    public sealed class EditCompanyProfileViewModel : CompanyProfileViewModel, IHasSelectedTab
    {
        readonly BookingModuleViewModelContext _context;
        CompanyQuotaListViewModel _quotas;
        DaDataAutocompleteRegistry _daData;
        SuggestPartyResponse.Suggestions _suggestedCompany;
        int _selectedTab;

        public EditCompanyProfileViewModel(BookingModuleViewModelContext context, CompanyProfile cp, bool loadModelOnActivation = false)
            : base(context.ToClientsModuleViewModelContext(), cp, loadModelOnActivation)
        {
            _context = context;
            UpdateModel(cp);
        }


        protected override bool IsInEditMode
        {
            get
            {
                return true;
            }
        }

        public BookingModuleViewModelContext Context
        {
            get { return _context; }
        }

        public DaDataAutocompleteRegistry DaData
        {
            // The registry is created on first use with the context's task manager and then
            // reused. Any Name change reaches it through OnPropertyChanged, so the first such
            // change creates it.
            get { return _daData ?? (_daData = new DaDataAutocompleteRegistry(Context.TaskManager)); }
        }

        [UiAspect]
        public SuggestPartyResponse.Suggestions SuggestedCompany
        {
            get
            {
                return _suggestedCompany;
            }

            set
            {
                if (_suggestedCompany == value)
                {
                    return;
                }

                _suggestedCompany = value;

                // The dialog is built on every change, even when value is null or the profile is
                // new and the dialog is never shown. value?.value keeps the message from throwing
                // on null.
                var dialog = new ConfirmDialogViewModel("Заполнить реквизиты компании?", "Вы уверены, что хотите автоматически заполнить реквизиты компании '" + value?.value + "'?", "Заполнить", "Отменить");

                // New profiles are filled without asking; existing ones only when the dialog
                // returns true, so a cancelled or closed dialog leaves all fields unchanged. A
                // null suggestion just clears the selection.
                if (value != null && (IsNew || Context.ModalDialogService.ShowDialog(dialog) == true))
                {
                    // The short name with legal form is preferred, with the full name as fallback,
                    // and Name and NameOnFolio both get the same value.
                    Name = value.data.name.short_with_opf ?? value.data.name.full;
                    NameOnFolio = value.data.name.short_with_opf ?? value.data.name.full;

                    SuggestAddressResponse.Suggestions address = value.data.address;
                    if (address != null)
                    {
                        // One suggested address fills the postal, actual and legal addresses, and
                        // its postal code fills both zip fields. Without an address these fields
                        // keep their previous values.
                        PostAddress = ActualAddress = address.value;
                        LegalAddress = address.value;
                        PostAddressZip = LegalAddressZip = address.data.postal_code;
                    }
                    TaxIdentificationNumber = value.data.inn;
                    Kpp = value.data.kpp;
                    Ogrn = value.data.ogrn;
                    Okpo = value.data.okpo;
                    Okved = value.data.okved;

                    if (value.data.management != null)
                    {
                        // Existing company contacts are replaced by a single contact holding the
                        // manager's post and name. Without management data the contacts are left
                        // untouched.
                        CompanyContactInfos.Clear();
                        var cci = new CompanyContactInfoViewModel(new CompanyContactInfo());
                        CompanyContactInfos.Add(cci);
                        cci.JobTitle = value.data.management.post;
                        cci.FullName = value.data.management.name;
                    }
                }

                // Change notification is raised whenever the value changes, whether or not any
                // fields were filled.
                OnPropertyChanged();
            }
        }

        [ChildViewModel]
        public CompanyQuotaListViewModel Quotas
        {
            get
            {
                // The list is built on first read and only if the model has a quota list;
                // otherwise the getter keeps returning null. It is initialized eagerly (lazy flag
                // false), and its add command gets the localized name, a list-action kind and an
                // icon.
                if (_quotas == null && Model.Quotas != null)
                {
                    _quotas = new CompanyQuotaListViewModel(this, Model.Quotas, false);
                    _quotas.Initialize();
                    _quotas.CmdAdd.Name = "CmdAddQuota".Loc();
                    _quotas.CmdAdd
                           .WithKind(Quirco.Common.Mvvm.Commands.CommandKind.ListAction)
                           .WithIcon("\uF067");
                }

                return _quotas;
            }
        }


        public override NotificationsWizardStepViewModel GetStep(Notification notification, NotificationContainer notificationContainer, object extraData = null)
        {
            // The base class gets first say. extraData is not forwarded to it, and this method
            // only falls back to its own mapping when the base returns null.
            NotificationsWizardStepViewModel step = base.GetStep(notification, notificationContainer);
            if (step != null)
            {
                return step;
            }

            // A notification with id "Error" navigates to this profile's folio anchor; every other
            // id goes to the clients module step builder with the booking context.
            if (notification.Id == "Error")
            {
                return new NavigateToAnchorStep<CompanyProfile>(this, CompanyProfileLink.AnchorFolio);
            }

            return new ClientsModuleStepsBuilder().GetStep(notification, notificationContainer, _context);
        }


        [UiAspect]
        public int SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                _selectedTab = value;
                OnPropertyChanged();
            }
        }


        public override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // The base notification runs first. After it, each Name change starts populating
            // company suggestions with the current name.
            if (propertyName == "Name")
            {
                DaData.Companies.BeginPopulating(Name);
            }
        }

        /// <summary>
        /// Quota view model used inside a company profile. It reports the parent's id as the
        /// company profile and no paying company, allows activity editing but not contracting,
        /// shows blocks, and forwards errors to the parent.
        /// </summary>
        public sealed class CompanyProfileQuotaViewModel : QuotaViewModel
        {
            private readonly EditCompanyProfileViewModel _parent;


            public CompanyProfileQuotaViewModel(EditCompanyProfileViewModel parent, Quota quota)
                : base(parent.Context)
            {
                _parent = parent;
                AreBlocksVisible = true;

                UpdateModel(quota);
            }

            protected override Action GetReleaseBlocksAction()
            {
                return null;
            }


            public override long? CompanyProfileId
            {
                get
                {
                    // The id is read from the parent on each access, so a profile that gets its id
                    // after saving is picked up without rebuilding the quota.
                    return _parent.Id;
                }
            }

            public override long? PayingCompanyProfileId
            {
                get
                {
                    return null;
                }
            }

            public override bool AllowActivityEdit
            {
                get
                {
                    return true;
                }
            }

            public override bool AllowContracting
            {
                get
                {
                    return false;
                }
            }


            protected override bool OnError(Operation operation, Exception error)
            {
                return _parent.OnError(operation, error);
            }


            protected override QuotaItemEditViewModel BuildItemEditViewModel(BookingStayInfo stayInfo)
            {
                // The stay info is changed before the base builds the editor, so the editor is
                // created allowing no rate. Layout selection and price fixing are then switched
                // off on the result.
                stayInfo.AllowNoRate = true;
                QuotaItemEditViewModel evm = base.BuildItemEditViewModel(stayInfo);
                evm.AllowLayoutSelection = false;
                evm.AllowPriceFixing = false;
                return evm;
            }


            protected override string GetItemEditTitle(bool isNew)
            {
                return " : ".Loc();
            }

            protected override void OnModelUpdated()
            {
                base.OnModelUpdated();
                // When IndexOf finds the model in the parent's quota list, that slot is set to the
                // model and the model is linked to the parent profile. A quota not found in the
                // list is left unlinked.
                int i = _parent.Model.Quotas.IndexOf(Model);
                if (i >= 0)
                {
                    _parent.Model.Quotas[i] = Model;
                    Model.CompanyProfile = _parent.Model;
                }
            }
        }
    }
}
