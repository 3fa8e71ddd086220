/*
 * Holds view models used around guest-profile saving and lists. GuestsDuplicatesStepViewModel is
 * the wizard step for a save that matches existing profiles. It lists the duplicates after a
 * "create new" placeholder and writes the chosen profile's id back into the shared save request.
 * GuestInfoBaseSimpleViewModel is a thin wrapper over guest info that exposes names for display.
 * GuestProfileDtoViewModel wraps a profile summary DTO with change-notifying setters, and builds
 * sub-view-models for balance, tags and matching profiles on first read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Booking.Shared.ViewModelWrappers;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Events;
using Prism.Commands;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.ClientsModule.GuestProfiles
{
    /// <summary>
    /// Step view model for a save request that came back with duplicate profiles; the user picks
    /// one of them or the placeholder for a new profile.
    /// </summary>
    internal class GuestsDuplicatesStepViewModel : NotificationsWizardStepViewModel
    {
        /// <summary>
        /// The same container the save operation holds, so whatever is written to its Payload is
        /// seen when the request is sent again.
        /// </summary>
        private readonly NotificationContainer<GuestProfileSaveRequest> _request;

        public List<GuestProfileDto> Duplicates { get; set; }

        private GuestProfileDto _selectedCompanyProfile;
        public GuestProfileDto SelectedCompanyProfile
        {
            get { return _selectedCompanyProfile; }

            // A selection with Id 0, which is the placeholder inserted by the constructor, sets
            // SelectedProfileId to null. Any other selection stores its Id, so picking a profile
            // with Id 42 stores 42.
            set
            {
                _selectedCompanyProfile = value;

                _request.Payload.SelectedProfileId = value.Id != 0 ? (long?)value.Id : null;

                OnPropertyChanged("SelectedCompanyProfile");
            }
        }

        public GuestsDuplicatesStepViewModel(NotificationContainer<GuestProfileSaveRequest> request)
        {
            _request = request;

            // Duplicates refers to the payload's own list, so the placeholder inserted at index 0
            // is added to the request's list too. The placeholder's Id is 0 and its LastName
            // carries the localized "CreateNewProfile" text.
            Duplicates = _request.Payload.Duplicates;
            Duplicates.Insert(0, new GuestProfileDto { LastName = Loc("CreateNewProfile") });
        }
    }

    /// <summary>
    /// ToString returns the full name, so controls that show an item through ToString display the
    /// full name, while DisplayName shows the name with initials.
    /// </summary>
    public class GuestInfoBaseSimpleViewModel : Torvitro.HMS.Desktop.Common.Booking.GuestInfo.GuestInfoBaseViewModel<GuestInfoBase>
    {
        public GuestInfoBaseSimpleViewModel(ClientsModuleViewModelContext context, GuestInfoBase guestInfoBase)
            : base(context, context.ConfigurationProvider, false)
        {
            UpdateModel(guestInfoBase);
        }

        public override string ToString()
        {
            return base.FullName;
        }

        public string DisplayName
        {
            get { return Model.GetNameWithInitials(); }
        }
    }

    /// <summary>
    /// Wraps a profile summary DTO. Each editable property writes straight to Model and returns
    /// early when the value is unchanged, so repeated assignments raise no PropertyChanged.
    /// </summary>
    public class GuestProfileDtoViewModel : ContextAwareViewModel<GuestProfileDto>, IHasId
    {
        private MoneyViewModel _balance;
        private GuestProfileDtoViewModel _mainProfile;
        private bool _isMain;

        private ObservableCollection<GuestProfileDtoViewModel> _mergeProfiles;

        private TagsViewModel _tags;
        


        public GuestProfileDtoViewModel(ViewModelContext context, GuestProfileDto model)
            : base(context)
        {
            UpdateModel(model);
        }

        public string FirstName
        {
            get { return Model.FirstName; }

            set
            {
                if (Model.FirstName == value)
                {
                    return;
                }
                Model.FirstName = value;
                OnPropertyChanged("FirstName");
            }
        }

        public string MiddleName
        {
            get { return Model.MiddleName; }

            set
            {
                if (Model.MiddleName == value)
                {
                    return;
                }
                Model.MiddleName = value;
                OnPropertyChanged("MiddleName");
            }
        }

        public string LastName
        {
            get { return Model.LastName; }

            set
            {
                if (Model.LastName == value)
                {
                    return;
                }
                Model.LastName = value;
                OnPropertyChanged("LastName");
            }
        }

        /// <summary>
        /// With a non-empty Title the result is "(" + Title + ") " + FullName; otherwise it is
        /// FullName alone.
        /// </summary>
        public string FullNameWithTitle
        {
            get
            {
                if (!string.IsNullOrEmpty(Model.Title))
                {
                    return "(" + Model.Title + ") " + FullName;
                }

                return FullName;
            }
        }

        public string FullName
        {
            // Parts are passed in last, first, middle order.
            get { return NamesFormatter.GetFullName(LastName, FirstName, MiddleName); }
        }

        public string Email
        {
            get { return Model.Email; }

            set
            {
                if (Model.Email == value)
                {
                    return;
                }
                Model.Email = value;
                OnPropertyChanged("Email");
            }
        }

        public string Phone
        {
            get { return Model.Phone; }

            set
            {
                if (Model.Phone == value)
                {
                    return;
                }
                Model.Phone = value;
                OnPropertyChanged("Phone");
            }
        }

        public string Gender
        {
            get { return Model.Gender; }

            set
            {
                if (Model.Gender == value)
                {
                    return;
                }
                Model.Gender = value;
                OnPropertyChanged("Gender");
            }
        }

        public int? VisitsCount
        {
            get { return Model.VisitsCount; }

            set
            {
                if (Model.VisitsCount == value)
                {
                    return;
                }
                Model.VisitsCount = value;
                OnPropertyChanged("VisitsCount");
            }
        }

        public DateTime? LastVisitDate
        {
            get { return Model.LastVisitDate; }

            set
            {
                if (Model.LastVisitDate == value)
                {
                    return;
                }
                Model.LastVisitDate = value;
                OnPropertyChanged("LastVisitDate");
            }
        }

        public bool IsMain
        {
            get { return _isMain; }

            set
            {
                _isMain = value;
                OnPropertyChanged("IsMain");
            }
        }

        /// <summary>
        /// Parses the stored status code through ProfileStatus.Parse and returns its Name. A null
        /// or empty Status yields an empty string.
        /// </summary>
        public string StatusString
        {
            get
            {
                if (!string.IsNullOrEmpty(Status))
                {
                    return ProfileStatus.Parse(Status).Name;
                }

                return string.Empty;
            }
        }

        public MoneyViewModel Balance
        {
            get
            {
                // Built once and cached, so later changes to Model.Balance are not reflected. A
                // null balance becomes 0, and a null currency falls back to the current property's
                // local currency.
                return _balance ?? (_balance = new MoneyViewModel(Dictionaries, Model.Balance ?? 0.0m, Model.BalanceCurrencyId ?? CurrentProperty.LocalCurrencyId));
            }
        }

        public string Title
        {
            get { return Model.Title; }
        }

        public string DocumentFullNo
        {
            // Joins series and number with a space and trims the spaces at both ends. A null
            // series and number "123" give " 123", which becomes "123".
            get { return (Model.DocumentSeries + " " + Model.DocumentNumber).Trim(' '); }
        }

        public string CompanyName
        {
            get { return Model.CompanyName; }
            set
            {
                if (Model.CompanyName == value)
                {
                    return;
                }

                Model.CompanyName = value;
                OnPropertyChanged("CompanyName");
                
            }
        }
        
        public DateTime? BirthDate
        {
            get { return Model.BirthDate; }
            set
            {
                if (Model.BirthDate == value)
                {
                    return;
                }

                Model.BirthDate = value;
                OnPropertyChanged("BirthDate");
            }
        }

        public string Status
        {
            get { return Model.Status; }
            set
            {
                if (Model.Status == value)
                {
                    return;
                }

                Model.Status = value;
                OnPropertyChanged("Status");
            }
        }

        public string GenericNo
        {
            get { return Model.GenericNo; }
            set
            {
                if (Model.GenericNo == value)
                {
                    return;
                }

                Model.GenericNo = value;
                OnPropertyChanged("GenericNo");
            }
        }

        public int? DuplicatesCount
        {
            // Null when the model has no MatchingProfiles list, as opposed to 0 for an empty list.
            get { return Model.MatchingProfiles?.Count; }
        }

        public GuestProfileDtoViewModel MainProfile
        {
            get { return _mainProfile; }
            set
            {
                _mainProfile = value;
                OnPropertyChanged("MainProfile");
            }
        }

        public GuestProfileViewModel GuestProfileProxy
        {
            // Write-only. Names, Id, GenericNo and BirthDate are copied through the setters; the
            // document series and number go straight onto Model, and only when DocumentData is
            // present. RaiseAllPropertiesChanged then refreshes every binding, including those
            // that no setter raises.
            set
            {
                Id = value.Id;
                GenericNo = value.GenericNo;
                FirstName = value.FirstName;
                LastName = value.LastName;
                MiddleName = value.MiddleName;
                BirthDate = value.BirthDate;
                if (value.DocumentData != null)
                {
                    Model.DocumentSeries = value.DocumentData.DocumentSeries;
                    Model.DocumentNumber = value.DocumentData.DocumentNumber;
                }

                RaiseAllPropertiesChanged();
            }
        }

        public ObservableCollection<GuestProfileDtoViewModel> MatchingProfiles
        {
            get
            {
                // The collection is built only once, after the model has a list, and each entry
                // gets a view model sharing this context. Later changes to Model.MatchingProfiles
                // do not reach an existing collection. While the model list is null, this returns
                // null.
                if (_mergeProfiles == null && Model.MatchingProfiles != null)
                {
                    _mergeProfiles =
                        new ObservableCollection<GuestProfileDtoViewModel>(
                            Model.MatchingProfiles.Select(
                                mp => new GuestProfileDtoViewModel(Context, mp)));
                }

                return _mergeProfiles;
            }
        }

        public long Id
        {
            get { return Model.Id; }

            set
            {
                if (Model.Id == value)
                {
                    return;
                }
                Model.Id = value;
                OnPropertyChanged("Id");
            }
        }

        public TagsViewModel Tags
        {
            get {
                // Created on first read over a TagsWrapper around Model.Tags, with GuestProfile as
                // the entity type.
                return _tags ?? (_tags = new TagsViewModel(Dictionaries, new TagsWrapper(Model.Tags),
                    Context.SecurityContext, typeof(GuestProfile)));
            }
        }

        public UserViewModel CreatedUser
        {
            get {
                // Looks up the user by CreatedUserId in the User dictionary.
                return Dictionaries.User.Get(Model.CreatedUserId);
            }
            set
            {
                // The early return happens only when a non-null user has the same Id. Assigning
                // null clears CreatedUserId and raises the change.
                if (value != null && Model.CreatedUserId == value.Id)
                {
                    return;
                }

                Model.CreatedUserId = value?.Model.Id;

                OnPropertyChanged("CreatedUser");
            }
        }

        #region SalesData

        public long? AutomaticDiscountId
        {
            get { return Model.AutomaticDiscountId; }
        }

        public long? ManualDiscountId
        {
            get { return Model.ManualDiscountId; }
        }

        public DiscountViewModel Discount
        {
            get
            {
                // A manual discount takes precedence; the automatic discount is looked up only
                // when ManualDiscountId is null.
                return
                    ManualDiscountId != null ?
                    Dictionaries.Discount.Get(Model.ManualDiscountId) :
                    Dictionaries.Discount.Get(Model.AutomaticDiscountId);
            }
        }

        #endregion

        #region MarketingData

        public MarketingDataViewModel MarketingData
        {
            get
            {
                // Each read creates a new MarketingDataViewModel over Model.MarketingData, so no
                // instance is kept between reads.
                return new MarketingDataViewModel(Model.MarketingData, Dictionaries);
            }
        }

        #endregion

    }
}
