/*
 * Wraps one company profile entity for a desktop card view, where most properties read and write
 * straight through to the model and raise change notifications only when the value differs. Child
 * collections for contact infos, commissions, channels and custom field values are built lazily
 * over the model's own lists, so edits through the wrappers land in the model. Adding and deleting
 * a channel go to the client service as task-manager operations, and the returned profile comes
 * back through UpdateModel. UpdateModel applies the profile, restores the selected channel and
 * pushes folio data into the cached folio view model. Load and save are handed to the base card
 * class as operations, and OnModelLoaded moves locally created folio transactions into the loaded
 * profile before the base class applies it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DaData.Client;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Desktop.ClientsModule.Common;
using Torvitro.HMS.Desktop.ClientsModule.ExternalChannel;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Desktop.Infrastructure.ExternalIds;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Channels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Security;
using Prism.Commands;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles
{
    public class CompanyProfileViewModel : EntityCardViewModel<CompanyProfile>, IProfileFolioOwnerViewModel, IFolioOwnerViewModel<FolioViewModel>, IChangesAware, IHyperlinkUriAware, INavigationInfoProvider, INotifyPropertyChanged, IHasIcon, IHasCustomFieldValueCollection
    {
        #region Private Fields

        /// <summary>
        /// Kept as the concrete context type so CurrentProperty and ReportFactory can be reached
        /// directly, while the Context property casts base.Context instead.
        /// </summary>
        private readonly ClientsModuleViewModelContext _context;

        /// <summary>
        /// Built on the first read of Balance and kept afterwards, because nothing in this class
        /// clears it when the folio is replaced.
        /// </summary>
        private MoneyViewModel _balance;
        private NestedObservableCollection<Channel, ChannelViewModel> _channels;
        private NamedCommand _cmdAddChannel;
        private NamedCommand _cmdDeleteSelectedChannel;
        /// <summary>
        /// Starts as an empty list and is replaced only by OnCompanyClientsLoaded once the
        /// asynchronous fetch finishes.
        /// </summary>
        private List<GuestVisitDtoViewModel> _companyClients;
        private NestedObservableCollection<CompanyComission, CompanyComissionViewModel> _companyComissions;
        private NestedObservableCollection<CompanyContactInfo, CompanyContactInfoViewModel> _companyContactInfos;
        private NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel> _customFieldValues;
        private FolioViewModel _folio;
        private HyperlinkElement _hyperlink;
        private HyperlinkUri _hyperlinkUri;
        /// <summary>
        /// Holds either the lazily created wrapper for Model.MainProfile or the view model assigned
        /// through the MainCompanyProfileViewModel setter.
        /// </summary>
        private CompanyProfileViewModel _mainCompanyProfileViewModel;
        private ChannelViewModel _selectedChannel;
        private ExternalIdsViewModel _externalIds;

        #endregion

        #region Construction and Initialization

        /// <summary>
        /// The virtual UpdateModel runs before ModelMap is assigned, so ModelMap is still null
        /// during that first call. The map is created only afterwards, and the main profile of the
        /// incoming model is passed to ResolveReference.
        /// </summary>
        public CompanyProfileViewModel(ClientsModuleViewModelContext context, CompanyProfile cp, bool loadModelOnActivation = false)
            : base(context, loadModelOnActivation)
        {
            _context = context;

            this.WithInfrastructureService(context.InfrastructureService);

            UpdateModel(cp);

            ModelMap = new ModelMap();
            ModelMap.ResolveReference(Model.MainProfile);
        }

        #endregion

        #region Base Property Accessors

        public ClientsModuleViewModelContext Context
        {
            get { return (ClientsModuleViewModelContext) base.Context; }
        }

        /// <summary>
        /// Built once, and only when the profile points to a main profile. It links to that main
        /// profile and is labelled with DuplicateText. Without MainProfileId it stays null and is
        /// retried on each read. Once built, it is not refreshed when MainCompanyProfileViewModel
        /// changes.
        /// </summary>
        public HyperlinkElement Hyperlink
        {
            get
            {
                if (_hyperlink == null)
                {
                    if (Model.MainProfileId.HasValue)
                    {
                        _hyperlink = new HyperlinkElement(new HyperlinkUri(HyperlinkGenerator.OpenCompanyProfile(Model.MainProfileId.Value)), DuplicateText);
                    }
                }

                return _hyperlink;
            }
        }

        public bool? IsDuplicate
        {
            get { return Model.IsDuplicate; }
            set
            {
                if (Model.IsDuplicate == value)
                {
                    return;
                }

                Model.IsDuplicate = value;

                OnPropertyChanged(() => IsDuplicate);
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

                OnPropertyChanged(() => GenericNo);
            }
        }

        /// <summary>
        /// Reading this may create MainCompanyProfileViewModel lazily. For example, a main profile
        /// displayed as "№57 - North" gives the localized duplicate caption followed by " - №57 -
        /// North". Without a main profile, the text ends in " - ".
        /// </summary>
        public string DuplicateText => "Duplicate profile".Loc() + " - " + (MainCompanyProfileViewModel == null ? string.Empty : MainCompanyProfileViewModel.DisplayName);

        public CompanyProfileViewModel MainCompanyProfileViewModel
        {
            get
            {
                // The lazily created wrapper gets the same context and the default
                // loadModelOnActivation of false.
                if (_mainCompanyProfileViewModel == null && Model.MainProfile != null)
                {
                    _mainCompanyProfileViewModel = new CompanyProfileViewModel(Context, Model.MainProfile);
                }

                return _mainCompanyProfileViewModel;
            }

            set
            {
                if (_mainCompanyProfileViewModel == value)
                {
                    return;
                }

                _mainCompanyProfileViewModel = value;

                // MainProfileId and MainProfile are kept in step with the assigned wrapper, and
                // assigning null clears both.
                Model.MainProfileId = value?.Model.Id;
                // The stored entity is whatever ModelMap.ResolveReference returns for value.Model,
                // not necessarily value.Model itself.
                Model.MainProfile = value == null ? null : (CompanyProfile)ModelMap.ResolveReference(value.Model);

                OnPropertyChanged(() => MainCompanyProfileViewModel);
                // DuplicateText embeds the main profile's display name, so it is refreshed here.
                // Hyperlink is not refreshed.
                OnPropertyChanged(() => DuplicateText);
            }
        }

        /// <summary>
        /// Localized role labels are joined in a fixed order: agent, receivable, seller. For
        /// example, IsAgent and IsSeller set to true give "Agent, Sales master" in localized form,
        /// and no roles give an empty string. None of the role setters raises a notification for
        /// this property.
        /// </summary>
        public string RolesString
        {
            get
            {
                var list = new List<string>(3);

                if (IsAgent)
                {
                    list.Add("Agent".Loc());
                }

                if (IsPayer)
                {
                    list.Add("Account Receivable".Loc());
                }

                if (IsSeller)
                {
                    list.Add("Sales master".Loc());
                }

                return string.Join(", ", list);
            }
        }

        public bool IsAgent
        {
            get { return Model.IsAgent; }
            set
            {
                if (Model.IsAgent == value)
                {
                    return;
                }

                Model.IsAgent = value;

                OnPropertyChanged(() => IsAgent);
                // HasRoles reads this flag, so bindings to it are refreshed as well.
                OnPropertyChanged(() => HasRoles);
            }
        }

        public bool IsPayer
        {
            get { return Model.IsPayer; }
            set
            {
                if (Model.IsPayer == value)
                {
                    return;
                }

                Model.IsPayer = value;

                OnPropertyChanged(() => IsPayer);
                OnPropertyChanged(() => HasRoles);
            }
        }

        public bool IsSeller
        {
            get { return Model.IsSeller; }
            set
            {
                if (Model.IsSeller == value)
                {
                    return;
                }

                Model.IsSeller = value;

                OnPropertyChanged(() => IsSeller);
                OnPropertyChanged(() => HasRoles);
            }
        }

        public string Name
        {
            get { return Model.Name; }
            set
            {
                if (Model.Name == value)
                {
                    return;
                }

                Model.Name = value;

                OnPropertyChanged(() => Name);
                // DisplayName includes Name, so its bindings are refreshed too.
                OnPropertyChanged(() => DisplayName);
            }
        }

        public string NameOnFolio
        {
            get { return Model.NameOnFolio; }
            set
            {
                if (Model.NameOnFolio == value)
                {
                    return;
                }

                Model.NameOnFolio = value;

                OnPropertyChanged(() => NameOnFolio);
            }
        }

        public string TaxIdentificationNumber
        {
            get { return Model.TaxIdentificationNumber; }
            set
            {
                if (Model.TaxIdentificationNumber == value)
                {
                    return;
                }

                Model.TaxIdentificationNumber = value;

                OnPropertyChanged(() => TaxIdentificationNumber);
            }
        }

        public string Kpp
        {
            get { return Model.Kpp; }
            set
            {
                if (Model.Kpp == value)
                {
                    return;
                }

                Model.Kpp = value;

                OnPropertyChanged(() => Kpp);
            }
        }

        public string Ogrn
        {
            get { return Model.Ogrn; }
            set
            {
                if (Model.Ogrn == value)
                {
                    return;
                }

                Model.Ogrn = value;

                OnPropertyChanged(() => Ogrn);
            }
        }

        public string Okpo
        {
            get { return Model.Okpo; }
            set
            {
                if (Model.Okpo == value)
                {
                    return;
                }

                Model.Okpo = value;

                OnPropertyChanged(() => Okpo);
            }
        }

        public string Okved
        {
            get { return Model.Okved; }
            set
            {
                if (Model.Okved == value)
                {
                    return;
                }

                Model.Okved = value;

                OnPropertyChanged(() => Okved);
            }
        }

        public string BankName
        {
            get { return Model.BankName; }
            set
            {
                if (Model.BankName == value)
                {
                    return;
                }

                Model.BankName = value;

                OnPropertyChanged(() => BankName);
            }
        }

        public string BankBic
        {
            get { return Model.BankBic; }
            set
            {
                if (Model.BankBic == value)
                {
                    return;
                }

                Model.BankBic = value;

                OnPropertyChanged(() => BankBic);
            }
        }

        public string PaymentAccount
        {
            get { return Model.PaymentAccount; }
            set
            {
                if (Model.PaymentAccount == value)
                {
                    return;
                }

                Model.PaymentAccount = value;

                OnPropertyChanged(() => PaymentAccount);
            }
        }

        public string CorrespondentAccount
        {
            get { return Model.CorrespondentAccount; }
            set
            {
                if (Model.CorrespondentAccount == value)
                {
                    return;
                }

                Model.CorrespondentAccount = value;

                OnPropertyChanged(() => CorrespondentAccount);
            }
        }

        public string AuthDocumentBase
        {
            get { return Model.AuthDocumentBase; }
            set
            {
                if (Model.AuthDocumentBase == value)
                {
                    return;
                }

                Model.AuthDocumentBase = value;

                OnPropertyChanged(() => AuthDocumentBase);
            }
        }

        public string AuthorizedRepresentative
        {
            get { return Model.AuthorizedRepresentative; }
            set
            {
                if (Model.AuthorizedRepresentative == value)
                {
                    return;
                }

                Model.AuthorizedRepresentative = value;

                OnPropertyChanged(() => AuthorizedRepresentative);
            }
        }

        public string AuthorizedRepresentativePosition
        {
            get { return Model.AuthorizedRepresentativePosition; }
            set
            {
                if (Model.AuthorizedRepresentativePosition == value)
                {
                    return;
                }

                Model.AuthorizedRepresentativePosition = value;

                OnPropertyChanged(() => AuthorizedRepresentativePosition);
            }
        }

        public string AuthorizedRepresentativePowerOfAttorney
        {
            get { return Model.AuthorizedRepresentativePowerOfAttorney; }
            set
            {
                if (Model.AuthorizedRepresentativePowerOfAttorney == value)
                {
                    return;
                }

                Model.AuthorizedRepresentativePowerOfAttorney = value;

                OnPropertyChanged(() => AuthorizedRepresentativePowerOfAttorney);
            }
        }

        public string StatusString
        {
            get
            {
                // A non-empty status code is parsed into ProfileStatus to show its name. A null or
                // empty code gives an empty string.
                return !string.IsNullOrEmpty(Status) ? EntityEnum<ProfileStatus>.Parse(Status).Name : string.Empty;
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

                OnPropertyChanged(() => Status);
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

                OnPropertyChanged(() => Phone);
            }
        }

        public string ContractNumber
        {
            get { return Model.ContractNumber; }
            set
            {
                if (Model.ContractNumber == value)
                {
                    return;
                }

                Model.ContractNumber = value;

                OnPropertyChanged(() => ContractNumber);
            }
        }

        /// <summary>
        /// Model.Folio must be non-null when this is read, because there is no null check here.
        /// </summary>
        public decimal LocalCurrencyBalanceValue
        {
            get { return Model.Folio.LocalCurrencyBalance; }
        }

        /// <summary>
        /// Reads the folio's local currency balance and uses the folio's currency id, falling back
        /// to the current property's local currency when that id is null. Returns null while the
        /// model has no folio.
        /// </summary>
        public MoneyViewModel Balance
        {
            get
            {
                if (_balance == null)
                {
                    if (Model?.Folio != null)
                    {
                        _balance = new MoneyViewModel(Dictionaries, Model.Folio.LocalCurrencyBalance, Model.Folio.LocalCurrencyId ?? _context.CurrentProperty.LocalCurrencyId);
                    }
                }

                return _balance;
            }
        }

        /// <summary>
        /// Joins the ToString of each contact info wrapper with newlines, and builds
        /// CompanyContactInfos first if it does not exist yet.
        /// </summary>
        public string ContactsString
        {
            get { return string.Join(Environment.NewLine, CompanyContactInfos); }
        }

        public string Notes
        {
            get { return Model.Notes; }
            set
            {
                if (Model.Notes == value)
                {
                    return;
                }

                Model.Notes = value;

                OnPropertyChanged(() => Notes);
            }
        }

        public string Fax
        {
            get { return Model.Fax; }
            set
            {
                if (Model.Fax == value)
                {
                    return;
                }

                Model.Fax = value;

                OnPropertyChanged(() => Fax);
            }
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

                OnPropertyChanged(() => Email);
            }
        }

        public string PostAddress
        {
            get { return Model.PostAddress; }
            set
            {
                if (Model.PostAddress == value)
                {
                    return;
                }

                Model.PostAddress = value;

                OnPropertyChanged(() => PostAddress);
            }
        }

        public string PostAddressZip
        {
            get { return Model.PostAddressZip; }
            // Unlike most setters here, there is no equality check, so every assignment raises a
            // change notification even when the value is unchanged.
            set {
                Model.PostAddressZip = value;

                OnPropertyChanged(() => PostAddressZip);
            }
        }
        public string LegalAddress
        {
            get { return Model.LegalAddress; }
            set
            {
                if (Model.LegalAddress == value)
                {
                    return;
                }

                Model.LegalAddress = value;

                OnPropertyChanged(() => LegalAddress);
            }
        }

        public string LegalAddressZip
        {
            get { return Model.LegalAddressZip; }
            // Also lacks an equality check, so assigning the same zip still notifies.
            set
            {
                Model.LegalAddressZip = value;

                OnPropertyChanged(() => LegalAddressZip);
            }
        }
        public string ActualAddress
        {
            get { return Model.ActualAddress; }
            set
            {
                if (Model.ActualAddress == value)
                {
                    return;
                }

                Model.ActualAddress = value;

                OnPropertyChanged(() => ActualAddress);
            }
        }

        public GuaranteeKindViewModel GuaranteeKind
        {
            // Looked up in the dictionary by id on every read.
            get { return Dictionaries.GuaranteeKind.Get(Model.GuaranteeKindId); }
            set
            {
                // The early return applies only to a non-null value with the same id. Assigning
                // null always writes null and notifies.
                if (value != null && Model.GuaranteeKindId == value.Id)
                {
                    return;
                }

                Model.GuaranteeKindId = value?.Model.Id;
                OnPropertyChanged(() => GuaranteeKind);
            }
        }

        /// <summary>
        /// The manager is stored on the folio, not on the profile, so the getter yields null when
        /// there is no folio.
        /// </summary>
        public UserViewModel ProfileManager
        {
            get
            {
                if (Model.Folio == null)
                {
                    return null;
                }

                return Dictionaries.User.Get(Model.Folio.ManagerUserId);
            }
            set
            {
                // Without a folio there is no manager to set, matching the getter's null.
                if (Model.Folio == null)
                {
                    return;
                }

                // Same id means no change. A null value passes this check and clears the manager.
                if (value != null && Model.Folio.ManagerUserId == value.Id)
                {
                    return;
                }

                Model.Folio.ManagerUserId = value?.Model.Id;
                OnPropertyChanged(() => ProfileManager);
            }
        }

        /// <summary>
        /// Returns null when the model has no external ids or an empty list. Once the wrapper is
        /// built, it is cached and returned even if the model later receives a different list.
        /// </summary>
        public ExternalIdsViewModel ExternalIds
        {
            get
            {
                if (Model?.ExternalIds == null || !Model.ExternalIds.Any())
                {
                    return null;
                }

                return _externalIds ?? (_externalIds = new ExternalIdsViewModel(Model.ExternalIds));
            }
        }

        public long? FolioId => Model.FolioId;

        #endregion

        #region Child Collections Accessors

        /// <summary>
        /// If the model has no list, an empty one is put on the model first, so the wrapper
        /// collection and the model share one list. The lambdas wrap an existing item and produce a
        /// blank CompanyContactInfo.
        /// </summary>
        [ChildViewModel]
        public NestedObservableCollection<CompanyContactInfo, CompanyContactInfoViewModel> CompanyContactInfos
        {
            get
            {
                if (_companyContactInfos == null)
                {
                    if (Model.ContactInfos == null)
                    {
                        Model.ContactInfos = new List<CompanyContactInfo>();
                    }

                    _companyContactInfos = new NestedObservableCollection<CompanyContactInfo, CompanyContactInfoViewModel>(Model.ContactInfos, ci => new CompanyContactInfoViewModel(ci), () => new CompanyContactInfo());
                }

                return _companyContactInfos;
            }
        }

        /// <summary>
        /// Each wrapper subscribes DefaultComissionChanged, which keeps one commission marked
        /// default. A new commission starts as default only if the collection is empty at that
        /// moment: the first one added gets IsDefault true and the second gets false.
        /// </summary>
        [ChildViewModel]
        public NestedObservableCollection<CompanyComission, CompanyComissionViewModel> CompanyComissions
        {
            get
            {
                if (_companyComissions == null)
                {
                    if (Model.CompanyComissions == null)
                    {
                        Model.CompanyComissions = new List<CompanyComission>();
                    }

                    _companyComissions = new NestedObservableCollection<CompanyComission, CompanyComissionViewModel>(
                        Model.CompanyComissions,
                        cc =>
                        {
                            var result = new CompanyComissionViewModel(Context, cc);
                            result.IsDefaultChanged += DefaultComissionChanged;
                            return result;
                        },
                        () => new CompanyComission { IsDefault = _companyComissions.Count == 0 });
                }

                return _companyComissions;
            }
        }

        [ChildViewModel]
        public ChannelViewModel SelectedChannel
        {
            get { return _selectedChannel; }
            set
            {
                if (_selectedChannel == value)
                {
                    return;
                }

                _selectedChannel = value;

                // The delete command's CanExecute depends on there being a selection, so it is
                // re-evaluated on every change. Reading CmdDeleteSelectedChannel here also creates
                // that command if needed.
                CmdDeleteSelectedChannel.RaiseCanExecuteChanged();

                OnPropertyChanged(() => SelectedChannel);
            }
        }

        public NamedCommand CmdAddChannel
        {
            get
            {
                // Created on first access, and AddNewChannelCanExecute makes it always executable.
                return _cmdAddChannel ?? (_cmdAddChannel = new NamedCommand("Add new".Loc(), new DelegateCommand(AddNewChannel, AddNewChannelCanExecute)).WithKind(CommandKind.Create).WithIcon("\uF067"));
            }
        }

        public NamedCommand CmdDeleteSelectedChannel
        {
            get
            {
                // Created on first access, and enabled only while SelectedChannel is non-null.
                return _cmdDeleteSelectedChannel ?? (_cmdDeleteSelectedChannel = new NamedCommand("Delete".Loc(), new DelegateCommand(DeleteChannel, DeleteChannelCanExecute)).WithKind(CommandKind.Delete).WithIcon("\uF014"));
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<Channel, ChannelViewModel> Channels
        {
            get
            {
                if (_channels == null)
                {
                    if (Model.Channels == null)
                    {
                        Model.Channels = new List<Channel>();
                    }

                    // Each channel wrapper receives this view model as its owner.
                    _channels = new NestedObservableCollection<Channel, ChannelViewModel>(Model.Channels, ch => new ChannelViewModel(ch, Context, this), () => new Channel());

                    // The first channel, or null if there are none, is selected when the
                    // collection is first built. This goes through the setter and refreshes the
                    // delete command.
                    SelectedChannel = _channels.FirstOrDefault();
                }

                return _channels;
            }
        }

        /// <summary>
        /// The first read returns an empty list and, for a saved profile, starts an asynchronous
        /// fetch by Id. The result replaces the list and raises a notification. Because the field
        /// is non-null after that, the fetch runs at most once per instance, and a new profile
        /// keeps the empty list.
        /// </summary>
        [UiAspect]
        public List<GuestVisitDtoViewModel> CompanyClients
        {
            get
            {
                if (_companyClients == null)
                {
                    _companyClients = new List<GuestVisitDtoViewModel>();

                    if (!IsNew)
                    {
                        Context.TaskManager.Execute(new Operation<List<GuestVisitDto>>("Loading Guest Stay summary".Loc(), Context.ClientService.GetCompanyClientsAsync(Id)), OnCompanyClientsLoaded);
                    }
                }

                return _companyClients;
            }
        }
        #endregion

        #region Presentation Properties

        public override string DisplayName
        {
            // Profiles with Id above zero show "№", the generic number and the name: GenericNo
            // "57" with Name "North" gives "№57 - North". Any other Id shows the localized
            // new-profile caption.
            get { return Id > 0 ? "№" + Model.GenericNo + " - " + Name : "New company profile".Loc(); }
        }

        public bool HasRoles
        {
            // Only the agent and payer flags count here. IsSeller alone gives false.
            get { return IsAgent || IsPayer; }
        }

        public DiscountViewModel PayerDiscount
        {
            get
            {
                return Dictionaries.Discount.Get(Model.PayerDiscountId);
            }
            set
            {
                // The same pattern as GuaranteeKind applies: a null value clears the id and always
                // notifies.
                if (value != null && Model.PayerDiscountId == value.Id)
                {
                    return;
                }

                Model.PayerDiscountId = value?.Model.Id;
                OnPropertyChanged(() => PayerDiscount);
            }
        }

        protected virtual bool IsInEditMode
        {
            get { return false; }
        }

        [ChildViewModel]
        public NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel> CustomFieldValues
        {
            get
            {
                // Returns null while the model has no list; OnModelUpdated supplies an empty one
                // when missing. Items are sorted by SortOrder once, when the wrapper is created.
                if (_customFieldValues == null && Model.CustomFieldValues != null)
                {
                    _customFieldValues = new NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel>(
                        Model.CustomFieldValues,
                        cfv => new CustomFieldValueViewModel(cfv, Dictionaries),
                        () => new CustomFieldValue());

                    _customFieldValues.Sort(a => a.SortOrder);
                }

                return _customFieldValues;
            }
        }

        public FolioViewModel Folio
        {
            get
            {
                // Built as a CompanyProfileFolioViewModel and cached. UpdateModel later pushes new
                // folio data into this same instance instead of replacing it.
                if (_folio == null && Model.Folio != null)
                {
                    _folio = new CompanyProfileFolioViewModel(this, Model.Folio, Context);
                }

                return _folio;
            }
        }

        public string Icon => "\uF0F2";

        #endregion

        #region IHyperLinkProvider Members

        public HyperlinkUri HyperlinkUri
        {
            get
            {
                // Points at this profile's own Id, whereas Hyperlink points at the main profile.
                // It is cached from the Id seen at first read, so it is not rebuilt after a later
                // Id change.
                return _hyperlinkUri ?? (_hyperlinkUri = new HyperlinkUri(HyperlinkGenerator.OpenCompanyProfile(Model.Id)));
            }
        }

        #endregion

        public string Description => Name;
        public string Title => "Company profile".Loc();

        public ModelMap ModelMap { get; }

        public string GetRecipientEmail()
        {
            return Email;
        }

        public long PropertyId => Context.CurrentProperty.Id;

        #region IFolioOwnerViewModel Members

        IHasFolio IFolioOwnerViewModel<FolioViewModel>.Model
        {
            get { return Model; }
        }

        /// <summary>
        /// The cast requires the caller to pass a CompanyProfile. Any other IHasFolio type throws
        /// InvalidCastException.
        /// </summary>
        void IFolioOwnerViewModel<FolioViewModel>.UpdateModel(IHasFolio model)
        {
            UpdateModel((CompanyProfile) model);
        }

        /// <summary>
        /// Model.Folio and its Pockets must be non-null after the assignment, because both are
        /// dereferenced. Each pocket whose payer account equals this profile is re-pointed to this
        /// exact Model instance, so pockets and the card share one object instead of an equal copy.
        /// UpdateModel(Model) then re-runs the update path, including Folio.UpdateModel, and
        /// HasChanges marks the card as edited.
        /// </summary>
        public void UpdateFolio(Folio folio)
        {
            Model.Folio = folio;

            foreach (var pocket in Model.Folio.Pockets)
            {
                if (pocket.PayerAccount != null && pocket.PayerAccount.Equals(Model))
                {
                    pocket.PayerAccount = Model;
                }
            }

            UpdateModel(Model);
            HasChanges = true;
        }

        public AccountType ProfileAccountType
        {
            // Parses the stored account type string into AccountType on every read.
            get { return EntityEnum<AccountType>.Parse(Model.AccountType); }
        }

        protected override IEnumerable<PrintableFormDtoType> GetAvailablePrintableFormDtoTypes()
        {
            // Offers the plain profile form first, then the form that includes transactions.
            yield return PrintableFormDtoType.CompanyProfile;
            yield return PrintableFormDtoType.CompanyProfileWithTransactions;
        }

        protected override Desktop.Infrastructure.PrintableForm.PrintableFormDto TryCreatePrintableFormDto(PrintableFormViewModel formToPrint)
        {
            if (formToPrint.DtoType == PrintableFormDtoType.CompanyProfile ||
                formToPrint.DtoType == PrintableFormDtoType.CompanyProfileWithTransactions)
            {
                // Both profile form types use one DTO class. Folio transactions are passed when a
                // folio view model exists, and null otherwise.
                return new PrintableForms.CompanyProfilePrintableFormDto(formToPrint, Context, _context.ReportFactory, this, Folio?.Transactions);
            }

            return base.TryCreatePrintableFormDto(formToPrint);
        }

        #endregion

        #region Auxiliary Methods

        /// <summary>
        /// Reacts only when a commission becomes default, and then clears the first other default
        /// it finds. For example, with A default, setting B default clears A. If several others
        /// were default, only the first is cleared. A follow-up event from the cleared wrapper does
        /// nothing, because its IsDefault is false.
        /// </summary>
        private void DefaultComissionChanged(object sender, EventArgs e)
        {
            var cc = (CompanyComissionViewModel) sender;
            if (cc.IsDefault)
            {
                var model = CompanyComissions.FirstOrDefault(a => a.IsDefault && a != cc);
                if (model != null)
                {
                    model.IsDefault = false;
                }
            }
        }

        #endregion

        #region Channel Commands

        private bool DeleteChannelCanExecute()
        {
            return SelectedChannel != null;
        }

        private void DeleteChannel()
        {
            // Repeats the CanExecute check for callers that invoke the method directly.
            if (SelectedChannel != null)
            {
                // Sends the profile together with the selected channel's model. The profile
                // returned by the service replaces the current one in OnDeleteChannelComplete.
                Context.TaskManager.Execute(new Operation<CompanyProfile>("Delete channel".Loc(), Context.ClientService.CompanyRemoveChannelAsync(new ServiceRequest<CompanyProfile, Channel>(Model, SelectedChannel.Model)), true), OnDeleteChannelComplete, OnDeleteChannelError);
            }
        }

        private bool OnDeleteChannelError(Exception arg)
        {
            return true;
        }

        private void OnDeleteChannelComplete(CompanyProfile companyProfile)
        {
            HasChanges = true;
            // Clearing the selection before UpdateModel means UpdateModel has no previous channel
            // to restore, so the deleted channel is never searched for.
            SelectedChannel = null;

            UpdateModel(companyProfile);
        }

        private bool AddNewChannelCanExecute()
        {
            return true;
        }

        private void AddNewChannel()
        {
            // The service receives the whole current model and returns the profile with the new
            // channel, which OnCreateChannelComplete applies.
            Context.TaskManager.Execute(new Operation<CompanyProfile>("Create channel".Loc(), Context.ClientService.CompanyAddNewChannelAsync(Model), true), OnCreateChannelComplete, OnCreateChannelError);
        }

        private bool OnCreateChannelError(Exception arg)
        {
            return true;
        }

        private void OnCreateChannelComplete(CompanyProfile companyProfile)
        {
            // As after a delete, the selection is cleared before UpdateModel, so no earlier
            // channel is restored.
            SelectedChannel = null;
            HasChanges = true;

            UpdateModel(companyProfile);
        }

        public override void UpdateModel(CompanyProfile newModel)
        {
            // Captured before base.UpdateModel so the selection can be matched against the rebuilt
            // channels. During the constructor's first call it is null, so nothing is restored.
            var prevChannel = SelectedChannel;

            base.UpdateModel(newModel);

            if (!IsNew && prevChannel != null)
            {
                // Selects the channel equal to the previous one, or null if none matches. Unsaved
                // profiles skip this step.
                SelectedChannel = Channels.FirstOrDefault(ch => ch.Equals(prevChannel));
            }

            // newModel must not be null, since it is dereferenced here.
            if (newModel.Folio != null)
            {
                // The existing folio view model is updated in place, and it is registered with the
                // change tracker each time this path runs.
                Folio.UpdateModel(newModel.Folio);
                ChangesAndErrorsTracker.AddObjects(Folio);
            }
        }

        private void OnCompanyClientsLoaded(List<GuestVisitDto> companyClients)
        {
            // Each DTO is wrapped with this profile's Id and the context's dictionaries. A null
            // list would throw in Select.
            _companyClients = new List<GuestVisitDtoViewModel>(companyClients.Select(cc => new GuestVisitDtoViewModel(cc, Id, Context.Dictionaries)));
            OnPropertyChanged(() => CompanyClients);
        }

        protected override Operation<CompanyProfile> GetLoadOperation()
        {
            return new Operation<CompanyProfile>("Load a company profile".Loc(), GetLoadTask(), true);
        }

        private Task<CompanyProfile> GetLoadTask()
        {
            // Reading Folio here may build the folio view model. A full-folio request gets
            // priority int.MaxValue, and any other case sends null.
            var folioPriority = Folio?.LoadFullFolio == true ? int.MaxValue : (int?) null;

            // Saved profiles load by Id. A profile with Id 0 or less is looked up by GenericNo: Id
            // 0 with GenericNo "57" requests "57".
            var request = Id > 0 ?
                new GetCompanyProfileRequest(Id, folioPriority) :
                new GetCompanyProfileRequest(Model.GenericNo, folioPriority);

            return Context.ClientService.GetCompanyProfileAsync(request);
        }

        protected override Operation<CompanyProfile> GetSaveOperation(NotificationContainer container)
        {
            // ignoreDuplicates is false, so the service gets the duplicate check, and the caller's
            // notification container is passed through.
            return new Operation<CompanyProfile>("Save a company profile".Loc(), Context.ClientService.SaveCompanyProfileAsync(Model, new CompanyProfileSaveRequest(ignoreDuplicates: false, container: container)), assumeLongOperation: true);
        }

        protected override void OnModelSaved(CompanyProfile model)
        {
            base.OnModelSaved(model);

            // Model.IsNew is read after base.OnModelSaved has run, while the name and number in
            // the message come from the saved model argument. For example, a saved "North" with
            // number "57" yields a message containing "North (57)".
            var caption = Model.IsNew ? "Creating a company profile".Loc() : "Changing the company profile".Loc();
            var message = Model.IsNew
                ? "Company profile".Loc() + " " + model.Name + " (" + model.GenericNo + ") " + "was created".Loc()
                : "Company profile".Loc() + " " + model.Name + " (" + model.GenericNo + ") " + "was saved".Loc();
            
            Context.NotificationsManager.Show(NotificationLevel.Info, caption, message);
        }

        protected override void OnModelUpdated()
        {
            // The custom field list is ensured before the base update, and quotas after it, so
            // neither list is null once this returns.
            if (Model.CustomFieldValues == null)
            {
                Model.CustomFieldValues = new List<CustomFieldValue>();
            }

            base.OnModelUpdated();

            if (Model.Quotas == null)
            {
                Model.Quotas = new List<Quota>();
            }
        }

        protected override void InitializeMainCommands(ObservableCollection<ICommand> commands)
        {
            base.InitializeMainCommands(commands);

            // The caption is chosen from the status at the time the commands are built, and
            // ChangeStatus calls UpdateCommands afterwards. Execution requires the company-profile
            // change permission.
            commands.Add(
                new NamedCommand(Status == ProfileStatus.Closed ? "Activate profile".Loc() : "Deactivate profile".Loc(),
                    new DelegateCommand(ChangeStatus, () => true)).WithExecutePermissions(TorvitroPermission.Clients_Module_CompanyProfileChange));
        }

        private void ChangeStatus()
        {
            // Picks the first dictionary status that differs from the current one. With two
            // statuses this toggles between them, and with more it always lands on the first entry
            // that is not the current one. First throws InvalidOperationException if no other
            // status exists.
            Status = (string)Dictionaries.ProfileStatus.First(ps => (string)ps != Status);

            this.UpdateCommands();
        }

        public UserViewModel CreatedUser
        {
            get { return Dictionaries.User.Get(Model.CreatedUserId); }
            set
            {
                // A null value skips this check, so assigning null always clears the id and
                // notifies.
                if (value != null && Model.CreatedUserId == value.Id)
                {
                    return;
                }

                Model.CreatedUserId = value?.Model.Id;
                OnPropertyChanged(() => CreatedUser);
            }
        }

        #endregion

        public override string ToString()
        {
            return Name;
        }

        protected override void OnModelLoaded(CompanyProfile model)
        {
            // When both the current and the loaded model carry a folio with its pockets (a list
            // row's folio has none), new transactions created locally are carried over to the
            // loaded model.
            if (Model.Folio?.Pockets != null && model.Folio?.Pockets != null)
            {
                foreach (var folioPocket in Model.Folio.Pockets)
                {
                    if (folioPocket.Transactions != null && folioPocket.Transactions.Any(x => x.IsNew))
                    {
                        // First throws if the loaded folio has no pocket with the same Id as a
                        // local pocket that holds new transactions.
                        var transactionReference = model.Folio.Pockets.First(x => x.Id == folioPocket.Id);
                        if (transactionReference.Transactions == null)
                            transactionReference.Transactions = new List<Transaction>();

                        foreach (var t in folioPocket.Transactions.Where(x => x.IsNew))
                        {
                            // The link to the old pocket is cleared before the transaction moves
                            // into the loaded pocket's list.
                            t.FolioPocket = null;
                            transactionReference.Transactions.Add(t);
                        }
                    }
                }
            }

            base.OnModelLoaded(model);
        }

        /// <summary>
        /// Subscriptions through the folio-owner interface are forwarded to the base class's Saved
        /// event, so both routes share one set of handlers.
        /// </summary>
        event EventHandler IFolioOwnerViewModel<FolioViewModel>.Saved
        {
            add { base.Saved += value; }
            remove { base.Saved -= value; }
        }

        /// <summary>
        /// Exposes the base class's IsActiveOnUi under the navigation interface without making it a
        /// public member here.
        /// </summary>
        bool INavigationInfoProvider.IsActiveOnUi => IsActiveOnUi;

    }
}
