/*
 * Backs a guest-profile editing form by wrapping a GuestInfoBase model: most properties read and
 * write the model directly, raise change notifications and call UpdateCommands so the scan command
 * re-checks whether it can run. Address text typed by the user feeds DaData autocomplete, and
 * picking a suggestion spreads its parts over the address or birthplace fields. Country and
 * citizenship default each other, and the country decides whether visa data is kept. Scanning goes
 * through GetRecognitionMapping, the workstation recognition device and ProcessRecognitionResult,
 * which normalizes name case, may ask for the document type and maps the fields back onto this
 * view model. In edit mode OnModelUpdated makes sure the document, visa and custom-field
 * containers exist so the child view models have something to wrap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using DaData.Client;
using Torvitro.HMS.Desktop.Common.Booking.GuestInfo;
using Torvitro.HMS.Desktop.Infrastructure.DaData;
using Torvitro.HMS.Desktop.Infrastructure.Dialogs.ItemSelect;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DeviceIntergration;
using Quirco.Common.DeviceIntergration.DocumentRecognition;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.WPF.Behaviours;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.Desktop.Infrastructure.Configuration;
using Torvitro.HMS.Desktop.Infrastructure.Configuration.Recognition;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Prism.Commands;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;
using static System.String;

namespace Torvitro.HMS.Desktop.Common.Booking.GuestInfo
{
    public abstract class GuestInfoBaseViewModel<T> : ViewModel<T>, IUpdateCommands where T : GuestInfoBase
    {
        /// <summary>
        /// Calls the parameterless base constructor, so Model is not set here; it is assigned
        /// later, and OnModelUpdated then prepares it. Context and Configuration must be non-null,
        /// because nearly every member reads them.
        /// </summary>
        protected GuestInfoBaseViewModel(ViewModelContext context, ITorvitroConfigurationProvider configuration, bool isInEditMode) : base()
        {
            Context = context;
            Configuration = configuration;
            IsInEditMode = isInEditMode;
        }

        private string _regAddressFull;

        [UiAspect]
        public string RegAddressFull
        {
            get { return _regAddressFull; }
            // Returns early when the value is unchanged, so the model write and the DaData lookup
            // run once per real edit. The text is copied into Model.ResidenceAddressFull, and the
            // autocomplete list is then refilled from what was typed.
            set
            {
                if (_regAddressFull == value)
                    return;
                _regAddressFull = value;
                Model.ResidenceAddressFull = _regAddressFull;
                OnPropertyChanged("RegAddressFull");
                DaData.Addresses.BeginPopulating(value);
            }
        }

        private string _birthAddressFull;

        [UiAspect]
        public string BirthAddressFull
        {
            get { return _birthAddressFull; }
            // Unlike RegAddressFull, the text stays in the view model only; its use is to drive
            // the shared autocomplete list that SuggestedBirthAddress is picked from.
            set
            {
                if (_birthAddressFull == value)
                    return;
                _birthAddressFull = value;
                OnPropertyChanged("BirthAddressFull");
                DaData.Addresses.BeginPopulating(value);
            }
        }

        private DaDataAutocompleteRegistry _daData;

        public DaDataAutocompleteRegistry DaData
        {
            // Created on first access and then reused, so both address fields and the gender
            // lookup in UpdateGender share one registry and its task manager.
            get
            {
                return _daData ?? (_daData = new DaDataAutocompleteRegistry(Context.TaskManager));
            }
        }

        private Suggestions _suggestedAddress;

        [UiAspect]
        public Suggestions SuggestedAddress
        {
            get { return _suggestedAddress; }
            // Uses reference equality, so picking the same suggestion object again does nothing. A
            // null suggestion only raises the change notification and leaves the address fields as
            // they are.
            set
            {
                if (ReferenceEquals(_suggestedAddress, value))
                    return;
                _suggestedAddress = value;
                if (value != null)
                {
                    // The country is matched by a case-insensitive comparison of names among
                    // active countries; if none matches, the current Country is kept. Assigning
                    // Country here also runs its visa and citizenship logic.
                    Country = Dictionaries.Country.GetAllActive().FirstOrDefault(c => String.Compare(c.Name, value.data.country, true) == 0) ?? Country;
                    Region = value.data.region;
                    District = value.data.area;
                    // City-level values are used when present; otherwise settlement values stand
                    // in, so an address outside a city still fills SettlementType and City.
                    SettlementType = value.data.city_type_full ?? value.data.settlement_type_full;
                    City = value.data.city ?? value.data.settlement;
                    // When street_type is exactly the literal "ул", only the bare street name is
                    // stored; any other type keeps the street with its type prefix.
                    Street = value.data.street_type == "ул" ? value.data.street : value.data.street_with_type;
                    HouseNo = value.data.house;
                    BuildingNo = value.data.block;
                    FlatNo = value.data.flat;
                    Zip = value.data.postal_code;
                    Guid gfias;
                    // The "D" format needs 32 hex digits in hyphenated groups. If parsing fails,
                    // Fias and FiasStreet keep their old values, while the text fields above are
                    // overwritten even with nulls.
                    if (Guid.TryParseExact(value.data.fias_id, "D", out gfias))
                    {
                        Fias = gfias;
                    }
                    if (Guid.TryParseExact(value.data.street_fias_id, "D", out gfias))
                    {
                        FiasStreet = gfias;
                    }
                }
                OnPropertyChanged("SuggestedAddress");
            }
        }

        private Suggestions _suggestedBirthAddress;

        [UiAspect]
        public Suggestions SuggestedBirthAddress
        {
            get { return _suggestedBirthAddress; }
            // Same as SuggestedAddress but limited to the birthplace: country, region, district,
            // settlement type and city. No street, house, zip or FIAS values are copied.
            set
            {
                if (ReferenceEquals(_suggestedBirthAddress, value))
                    return;
                _suggestedBirthAddress = value;
                if (value != null)
                {
                    BirthCountry = Dictionaries.Country.GetAllActive().FirstOrDefault(c => String.Compare(c.Name, value.data.country, true) == 0) ?? BirthCountry;
                    BirthRegion = value.data.region;
                    BirthDistrict = value.data.area;
                    BirthSettlementType = value.data.city_type_full ?? value.data.settlement_type_full;
                    BirthCity = value.data.city ?? value.data.settlement;
                }
                OnPropertyChanged("SuggestedBirthAddress");
            }
        }

        public bool IsInEditMode { get; }

        /// <summary>
        /// Called from almost every setter so that CmdScanAndRecognize re-evaluates
        /// CmdScanAndRecognizeCanExecute. Derived classes can override it to refresh more commands.
        /// </summary>
        public virtual void UpdateCommands()
        {
            CmdScanAndRecognize.RaiseCanExecuteChanged();
        }


        public ViewModelContext Context { get; }
        public ITorvitroConfigurationProvider Configuration { get; }

        public DictionaryRegistry Dictionaries
        {
            get { return Context.Dictionaries; }
        }

        public long Id
        {
            get
            {
                return Model.Id;
            }
        }

        public Guid Guid
        {
            get
            {
                return Model.Guid;
            }
        }

        public string Title
        {
            get { return Model.Title; }
            set
            {
                Model.Title = value;
                OnPropertyChanged("Title");
            }
        }

        public string FirstName
        {
            get { return Model.FirstName; }
            // The value is trimmed before it is stored, then the gender guess is retried, because
            // a first name can now be present.
            set
            {
                Model.FirstName = value.Trim();
                OnPropertyChanged("FirstName");
                UpdateCommands();
                UpdateGender();
            }
        }

        public string MiddleName
        {
            get { return Model.MiddleName; }
            set
            {
                Model.MiddleName = value.Trim();
                OnPropertyChanged("MiddleName");
                UpdateCommands();
                UpdateGender();
            }
        }

        public string LastName
        {
            get { return Model.LastName; }
            set
            {
                Model.LastName = value.Trim();
                OnPropertyChanged("LastName");
                UpdateCommands();
            }
        }


        /// <summary>
        /// Guesses Sex from the name only while Sex is still unset and at least one of FirstName or
        /// LastName is non-empty. A value the user chose is never overwritten.
        /// </summary>
        private void UpdateGender()
        {
            if (Sex != null)
                return;
            if (IsNullOrEmpty(FirstName) && IsNullOrEmpty(LastName))
                return;

            // The lookup runs on a worker task so typing is not blocked; Sex is assigned back on
            // the calling thread when the result arrives, if it is still unset.
            string name = Model.FirstName + " " + Model.MiddleName;
            Task.Run(() =>
            {
                Gender gender = DaData.GetGender(name);

                return gender;
            }).ContinueWith(t =>
            {
                // A faulted or cancelled lookup leaves Sex alone. The second null check stops a
                // late result from replacing a value set while the lookup ran.
                if (t.Status == TaskStatus.RanToCompletion && Sex == null)
                    Sex = t.Result;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public int? Age
        {
            get
            {
                return Model.GetAge();
            }
        }

        /// <summary>
        /// Formats the last name with initials taken from the first and middle names.
        /// </summary>
        public string GetNameWithInitials()
        {
            return NamesFormatter.GetLastNameAndInitials(LastName, FirstName, MiddleName);
        }

        private FilterableNestedObservableCollection<GuestPhone, GuestPhoneViewModel> _phones;

        [ChildViewModel]
        public FilterableNestedObservableCollection<GuestPhone, GuestPhoneViewModel> Phones
        {
            // Built on first access and only once a model exists; until then the getter returns
            // null. A missing phone list is created on the model so new rows have somewhere to go,
            // and phones marked IsDeleted are hidden by the filter.
            get
            {
                if (_phones == null && Model != null)
                {
                    if (Model.Phones == null)
                        Model.Phones = new List<GuestPhone>();
                    _phones = new FilterableNestedObservableCollection<GuestPhone, GuestPhoneViewModel>(Model.Phones, model => new GuestPhoneViewModel(this, model), () => new GuestPhone(), p => !p.IsDeleted);
                }
                return _phones;
            }
        }

        public bool ReceiveSmsNotifications
        {
            // A null model value falls back to the current property's EnableSmsNotifications
            // setting, so the checkbox shows the property default until the guest gets an explicit
            // choice.
            get { return Model.ReceiveSmsNotifications.GetValueOrDefault(Context.CurrentProperty.EnableSmsNotifications); }
            set
            {
                Model.ReceiveSmsNotifications = value;
                OnPropertyChanged("ReceiveSmsNotifications");
                UpdateCommands();
            }

        }

        public string Email
        {
            get { return Model.Email; }
            set
            {
                if (Model.Email == value)
                    return;
                Model.Email = value;
                OnPropertyChanged("Email");
                UpdateCommands();
            }
        }


        public string Zip
        {
            get { return Model.Zip; }
            set
            {
                Model.Zip = value;
                OnPropertyChanged("Zip");
            }
        }

        public string TaxNumber
        {
            get { return Model.TaxNumber; }
            set
            {
                Model.TaxNumber = value;
                OnPropertyChanged("TaxNumber");
            }
        }

        public string InsuranceNumber
        {
            get { return Model.InsuranceNumber; }
            set
            {
                Model.InsuranceNumber = value;
                OnPropertyChanged("InsuranceNumber");
            }
        }

        public string ResidenceAddressFull
        {
            get { return Model.ResidenceAddressFull; }
            set
            {
                Model.ResidenceAddressFull = value;
                OnPropertyChanged("ResidenceAddressFull");
            }
        }

        [AffectedByProperties("LastName", "FirstName", "MiddleName", "Title")]
        public string FullName
        {
            get { return Model.GetFullName(); }
            // Model.SetFullName splits the text into the name parts, so every part and the title
            // raise a change, and the gender guess is retried.
            set
            {
                Model.SetFullName(value);
                OnPropertyChanged("FullName");
                OnPropertyChanged("FirstName");
                OnPropertyChanged("MiddleName");
                OnPropertyChanged("LastName");
                OnPropertyChanged("Title");
                UpdateCommands();
                UpdateGender();
            }
        }

        [AffectedByProperties("LastName", "FirstName", "MiddleName")]
        public string FullNameNoTitle
        {
            get { return Model.GetFullNameNoTitle(); }
        }

        public long? CompanyProfileId
        {
            get { return Model.CompanyProfileId; }
            set
            {
                if (Model.CompanyProfileId == value)
                    return;
                Model.CompanyProfileId = value;
                OnPropertyChanged("CompanyProfileId");
            }
        }

        public string Sex
        {
            get { return Model.Sex; }
            set
            {
                if (Model.Sex == value)
                    return;
                Model.Sex = value;
                OnPropertyChanged("Sex");
                UpdateCommands();
            }
        }

        public long? LanguageId
        {
            get { return Model.LanguageId; }
            set
            {
                Model.LanguageId = value;
                OnPropertyChanged("LanguageId");
                OnPropertyChanged("Language");
                UpdateCommands();
            }
        }
        public LanguageViewModel Language
        {
            get { return Dictionaries.Language.Get(Model.LanguageId); }
            // A null value clears the language. A value whose Id already matches returns early
            // without notifications.
            set
            {
                if (value != null && Model.LanguageId == value.Id)
                    return;
                Model.LanguageId = value?.Model.Id;
                OnPropertyChanged("Language");
                UpdateCommands();
            }
        }

        [AffectsProperty("FullAddress")]
        public long? CountryId
        {
            get { return Model.CountryId; }
            set
            {
                Model.CountryId = value;
                OnPropertyChanged("CountryId");
                OnPropertyChanged("Country");
                UpdateCommands();
            }
        }

        [AffectsProperty("FullAddress")]
        public CountryViewModel Country
        {
            get { return Dictionaries.Country.Get(Model.CountryId); }
            // Choosing a resident-type country removes any visa data. For any other country, or
            // null, edit mode creates an empty visa when none exists. Both branches reset
            // _visaData so the VisaData getter wraps the current model object again.
            set
            {
                if (value != null && Model.CountryId == value.Id)
                    return;
                Model.CountryId = value?.Model.Id;
                OnPropertyChanged("Country");
                OnPropertyChanged("CountryId");
                
                if (value?.CountryType.SystemCode == CountryType.SysResident)
                {
                    Model.VisaData = null;
                    Model.VisaDataId = null;
                    _visaData = null;
                    OnPropertyChanged("VisaData");
                }
                else if (IsInEditMode && Model.VisaData == null)
                {
                    Model.VisaData = new VisaData();
                    _visaData = null;
                    OnPropertyChanged("VisaData");
                }
                UpdateCommands();
                
                // Defaults citizenship to the chosen country. The Citizenship setter then sees
                // Country already set and does not assign it back, so the two setters do not
                // recurse.
                if(Citizenship==null && value!=null)
                    Citizenship = value;
            }
        }

        public long? CitizenshipCountryId
        {
            get { return Model.CitizenshipCountryId; }
            set
            {
                Model.CitizenshipCountryId = value;
                OnPropertyChanged("CitizenshipCountryId");
                UpdateCommands();
            }
        }

        public CountryViewModel Citizenship
        {
            get { return Dictionaries.Country.Get(Model.CitizenshipCountryId); }
            set
            {
                if (value != null && Model.CitizenshipCountryId == value.Id)
                    return;
                Model.CitizenshipCountryId = value?.Model.Id;
                OnPropertyChanged("Citizenship");
                UpdateCommands();

                // The mirror of the Country setter's defaulting: a first citizenship also fills an
                // empty Country, which in turn runs the visa logic.
                if (Country == null && value != null)
                    Country = value;
            }
        }

        public string CountryCode
        {
            get { return Country?.Code; }
            // Empty input is ignored. An unknown code shows an error and leaves Country unchanged,
            // but CountryCode is still raised so a bound view re-reads the current code.
            set
            {
                if (IsNullOrEmpty(value))
                    return;
                CountryViewModel country = Dictionaries.Country.FirstOrDefault(a => a.Code == value);
                if (country == null)
                {
                    Context.NotificationsManager.Show(NotificationLevel.Error, "Country code setting".Loc(), "Unknown country code:".Loc() + value);
                }
                else
                {
                    Country = country;
                }
                OnPropertyChanged("CountryCode");
            }
        }
        public string CitizenshipCode
        {
            get { return Citizenship?.Code; }
            // Works like CountryCode but sets Citizenship. Codes are matched exactly, so case must
            // agree with the dictionary.
            set
            {
                if (IsNullOrEmpty(value))
                    return;
                CountryViewModel country = Dictionaries.Country.FirstOrDefault(a => a.Code == value);
                if (country == null)
                {
                    Context.NotificationsManager.Show(NotificationLevel.Error, "Country code setting".Loc(), "Unknown country code:".Loc() + value);
                }
                else
                {
                    Citizenship = country;
                }
                OnPropertyChanged("CitizenshipCode");
            }
        }

        public string SettlementType
        {
            get { return Model.SettlementType; }
            // Raises FullAddress by hand; the properties below carry
            // AffectsProperty("FullAddress") for that instead.
            set
            {
                Model.SettlementType = value;
                OnPropertyChanged("SettlementType");
                OnPropertyChanged("FullAddress");
                UpdateCommands();
            }
        }

        [AffectsProperty("FullAddress")]
        public string District
        {
            get { return Model.District; }
            set
            {
                Model.District = value;
                OnPropertyChanged("District");
                OnPropertyChanged("FullAddress");
                UpdateCommands();
            }
        }

        [AffectsProperty("FullAddress")]
        public string Region
        {
            get { return Model.Region; }
            set
            {
                Model.Region = value;
                OnPropertyChanged("Region");
                UpdateCommands();
            }
        }

        [AffectsProperty("FullAddress")]
        public string City
        {
            get { return Model.City; }
            set
            {
                Model.City = value;
                OnPropertyChanged("City");
                UpdateCommands();
            }
        }

        [AffectsProperty("FullAddress")]
        public string Street
        {
            get { return Model.Street; }
            set
            {
                Model.Street = value;
                OnPropertyChanged("Street");
                UpdateCommands();
            }
        }

        [AffectsProperty("FullAddress")]
        public string HouseNo
        {
            get { return Model.HouseNo; }
            set
            {
                Model.HouseNo = value;
                OnPropertyChanged("HouseNo");
                UpdateCommands();
            }
        }

        [AffectsProperty("FullAddress")]
        public string BuildingNo
        {
            get { return Model.BuildingNo; }
            set
            {
                Model.BuildingNo = value;
                OnPropertyChanged("BuildingNo");
                UpdateCommands();
            }
        }

        [AffectsProperty("FullAddress")]
        public string Structure
        {
            get { return Model.Structure; }
            set
            {
                Model.Structure = value;
                OnPropertyChanged("Structure");
                UpdateCommands();
            }
        }

        [AffectsProperty("FullAddress")]
        public string FlatNo
        {
            get { return Model.FlatNo; }
            set
            {
                Model.FlatNo = value;
                OnPropertyChanged("FlatNo");
                UpdateCommands();
            }
        }

        public Guid? Fias
        {
            get { return Model.Fias; }
            set
            {
                Model.Fias = value;
                OnPropertyChanged("Fias");
            }
        }

        public Guid? FiasStreet
        {
            get { return Model.FiasStreet; }
            set
            {
                Model.FiasStreet = value;
                OnPropertyChanged("FiasStreet");
            }
        }

        public string BirthAddress
        {
            // The null-conditional makes this return null before a model is loaded instead of
            // throwing.
            get { return Model?.GetBirthAddress(); }
        }

        public string FullAddress
        {
            // Puts the country name, when CountryId is set, in front of the model's own address
            // string. With a country the result is "CountryName; rest"; without one the list has a
            // single part and Join adds no separator.
            get
            {
                List<string> parts = new List<string>();
                if (CountryId.HasValue)
                    parts.Add(Dictionaries.Country.Get(CountryId.Value).Name);
                parts.Add(Model.GetFullAddress());
                return Join("; ", parts);
            }
        }

        public string Notes
        {
            get { return Model.Notes; }
            set
            {
                if (Model.Notes == value)
                    return;
                Model.Notes = value;
                OnPropertyChanged("Notes");
            }
        }

        private TagsViewModel _tags;

        [ChildViewModel(CleaningType = ViewModelCleaningType.Clear_Extended, TrackInChangesAndErrorTracker = false)]
        public TagsViewModel Tags
        {
            get
            {
                // Created on first access after the model is set, subscribing TagsOnTagsChanged so
                // tag edits raise SerializedTags and refresh commands.
                if (_tags == null && Model != null)
                {
                    _tags = new TagsViewModel(Dictionaries, Model, Context.SecurityContext);
                    _tags.TagsChanged += TagsOnTagsChanged;
                }
                return _tags;
            }
            set
            {
                // Detaches the handler from the instance being replaced so it no longer calls back
                // into this view model.
                if (_tags != null)
                {
                    _tags.TagsChanged -= TagsOnTagsChanged;
                }
                _tags = value;
            }
        }

        private void TagsOnTagsChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("SerializedTags");
            UpdateCommands();
        }

        public long? BirthCountryId
        {
            get { return Model.BirthCountryId; }
            set
            {
                Model.BirthCountryId = value;
                OnPropertyChanged("BirthCountryId");
                UpdateCommands();
            }
        }

        public CountryViewModel BirthCountry
        {
            get { return Dictionaries.Country.Get(Model.BirthCountryId); }
            set
            {
                if (value != null && Model.BirthCountryId == value.Id)
                    return;
                Model.BirthCountryId = value?.Model.Id;
                OnPropertyChanged("BirthCountry");
                OnPropertyChanged("BirthCountryId");
                UpdateCommands();
            }
        }

        public string BirthRegion
        {
            get { return Model.BirthRegion; }
            set
            {
                Model.BirthRegion = value;
                OnPropertyChanged("BirthRegion");
                UpdateCommands();
            }
        }

        public string BirthSettlementType
        {
            get { return Model.BirthSettlementType; }
            set
            {
                Model.BirthSettlementType = value;
                OnPropertyChanged("BirthSettlementType");
                UpdateCommands();
            }
        }

        public string BirthDistrict
        {
            get { return Model.BirthDistrict; }
            set
            {
                Model.BirthDistrict = value;
                OnPropertyChanged("BirthDistrict");
                UpdateCommands();
            }
        }

        public string BirthCity
        {
            get { return Model.BirthCity; }
            set
            {
                Model.BirthCity = value;
                OnPropertyChanged("BirthCity");
                UpdateCommands();
            }
        }

        public DateTime? BirthDate
        {
            get { return Model.BirthDate; }
            set
            {
                // Keeps only the date and marks it Unspecified, so a picked value of 13:20 on some
                // day is stored as midnight of that same day with no time zone.
                Model.BirthDate = value.HasValue ? DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified) : (DateTime?)null;
                OnPropertyChanged("BirthDate");

                UpdateCommands();
            }
        }

        [AffectedByProperties("BirthDate")]
        public string AgeStr
        {
            get
            {
                // Returns null without a birth date; otherwise the age from Model.GetAge is put
                // into a localized "{0} y.o." pattern.
                if (!BirthDate.HasValue)
                    return null;
                return "{0} y.o.".LocFormat(Model.GetAge());
            }
        }

        private DocumentDataViewModel _documentData;

        [ChildViewModel]
        public DocumentDataViewModel DocumentData
        {
            get
            {
                // Cached after the first successful creation. It stays null while the model has no
                // DocumentData, which keeps the scan command disabled.
                if (_documentData == null)
                {
                    if (Model?.DocumentData != null)
                        _documentData = new DocumentDataViewModel(this, Model.DocumentData, Context);
                }
                return _documentData;
            }
        }

        private AutoCompleteBoxItemsViewModel _authorityOrgans;

        public AutoCompleteBoxItemsViewModel AuthorityOrgans
        {
            get
            {
                // Each query becomes an Operation wrapping a Task that has not been started, which
                // searches authority organs through the registry service and is handed to the
                // shared task manager.
                return _authorityOrgans ?? (_authorityOrgans = new AutoCompleteBoxItemsViewModel(Context.TaskManager,
                    query => new Operation<IEnumerable>("Searching authority organs".Loc(), new Task<IEnumerable>(() => ((IDictionaryRegistryService)Dictionaries.DictionaryRegistryService).FindAuthorityOrgans(query, false).AsEnumerable())),
                    true, true));
            }
        }

        private AutoCompleteBoxItemsViewModel _entranceCheckpoints;

        public AutoCompleteBoxItemsViewModel EntranceCheckpoints
        {
            get
            {
                // Same pattern as AuthorityOrgans, but it searches entrance checkpoints and waits
                // on the asynchronous lookup inside the wrapped task.
                return _entranceCheckpoints ?? (_entranceCheckpoints = new AutoCompleteBoxItemsViewModel(Context.TaskManager,
                    query => new Operation<IEnumerable>("Searching entrance checkpoints".Loc(), new Task<IEnumerable>(() => Dictionaries.DictionaryRegistryService.FindEntranceCheckpointsAsync(query).Result.AsEnumerable())),
                    true, true));
            }
        }


        private VisaDataViewModel _visaData;

        [ChildViewModel]
        public VisaDataViewModel VisaData
        {
            get
            {
                if (_visaData == null)
                {
                    // Created lazily like DocumentData; the Country setter drops it when it
                    // replaces the visa object.
                    if (Model?.VisaData != null)
                        _visaData = new VisaDataViewModel(this, Model.VisaData, Context);
                }
                return _visaData;
            }
        }

        protected override void OnModelUpdated()
        {
            // Only edit mode fills in empty document, custom-field and visa containers, so a
            // read-only view does not give the model objects it did not have.
            if (IsInEditMode)
            {
                if (Model.DocumentData == null)
                    Model.DocumentData = new DocumentData();
                if (Model.CustomFieldValues == null)
                    Model.CustomFieldValues = new List<CustomFieldValue>();
                if (Model.VisaData == null)
                    Model.VisaData = new VisaData();
            }
            base.OnModelUpdated();
        }

        private DelegateCommand _cmdScanAndRecognize;

        public DelegateCommand CmdScanAndRecognize
        {
            get
            {
                // Built once; its CanExecute state changes only when UpdateCommands raises
                // RaiseCanExecuteChanged.
                return _cmdScanAndRecognize
                    ?? (_cmdScanAndRecognize = new DelegateCommand(CmdScanAndRecognizeExecute, CmdScanAndRecognizeCanExecute));
            }
        }

        private bool? _hasRecognitionCapabilities;

        public bool HasRecognitionCapabilities
        {
            get
            {
                // Read from the workstation on first access and cached, so a device change during
                // this view model's lifetime is not seen here.
                if (!_hasRecognitionCapabilities.HasValue)
                {
                    _hasRecognitionCapabilities = Context.CurrentWorkstation.HasRecognitionDevice;
                }
                return _hasRecognitionCapabilities.Value;
            }
        }


        /// <summary>
        /// Recases only the recognized LastName, FirstName and MiddleName fields. Lowering first
        /// matters because ToTitleCase leaves all-uppercase words unchanged; "DOE" becomes "doe"
        /// and then "Doe".
        /// </summary>
        public void NormalizeCase(RecognitionResult recognitionResult)
        {
            string[] propertiesToNormalize = new[]
            {
                nameof(LastName),
                nameof(FirstName),
                nameof(MiddleName)
            };
            foreach (RecognizedField recognizedField in recognitionResult.Fields.Where(recognizedField => propertiesToNormalize.Contains(recognizedField.Name)))
            {
                recognizedField.Value = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(CultureInfo.CurrentCulture.TextInfo.ToLower(recognizedField.Value));
            }
        }


        public bool NoPost
        {
            get { return Model.NoPost; }
            set
            {
                Model.NoPost = value;
                OnPropertyChanged("NoPost");
            }
        }

        List<string> _selectedDocumentTypeSystemCodes;

        public List<string> SelectedDocumentTypeSystemCodes
        {
            get { return _selectedDocumentTypeSystemCodes ?? (_selectedDocumentTypeSystemCodes = new List<string>()); }
            set
            {
                _selectedDocumentTypeSystemCodes = value;
                OnPropertyChanged("SelectedDocumentTypeSystemCodes");
            }
        }

        /// <summary>
        /// Does nothing once any document type is recorded, so each view model asks at most once.
        /// Each of the askCount rounds shows a selection dialog built from the configured document
        /// mappings, or a single placeholder item when none are configured.
        /// </summary>
        public void AskAboutFileType(int askCount = 1)
        {
            if (SelectedDocumentTypeSystemCodes.Any())
                return;
            for (int i = 0; i < askCount; i++)
            {
                var items = Configuration.RecognitionConfiguration.DocumentMapping
                    .Where(x => x.DocumentType != null).Select(x => new DialogItemViewModel(x.DocumentType.SystemCode, x.DocumentType.Name)).ToArray();
                if (!items.Any())
                    items = new[] { new DialogItemViewModel("-", "Типы документов не настроены. Укажите их в конфигурации распознавания") };

                ItemSelectDialogViewModel diag = new ItemSelectDialogViewModel("Укажите тип документа", items);
                bool? dialogResult = Context.ModalDialogService.ShowDialog<bool?>(diag);
                // Only a confirmed dialog with a selection records its system code. Anything else
                // records an empty entry, which still makes the list non-empty and stops later
                // calls from asking again.
                if (dialogResult.HasValue && dialogResult.Value && diag.SelectedItem != null)
                {
                    SelectedDocumentTypeSystemCodes.Add(diag.SelectedItem.Id);
                }
                else
                {
                    SelectedDocumentTypeSystemCodes.Add("");
                }

            }
        }

        RecognitionTemplateMapping GetRecognitionMapping()
        {
            // For the two Regula reader interfaces, the first document type the user selected
            // takes priority over the type stored in DocumentData. Every other device always uses
            // DocumentData.DocumentType.
            if (Context.CurrentWorkstation.RecognitionDeviceDeviceInterfaceName == KnownDeviceInterfaces.RegulaReader ||
                Context.CurrentWorkstation.RecognitionDeviceDeviceInterfaceName == KnownDeviceInterfaces.RegulaReader61)
            {
                return SelectedDocumentTypeSystemCodes.Any() ? Configuration.RecognitionConfiguration.GetMapping(SelectedDocumentTypeSystemCodes[0]) : Configuration.RecognitionConfiguration.GetMapping(DocumentData.DocumentType);
            }
            return Configuration.RecognitionConfiguration.GetMapping(DocumentData.DocumentType);
        }

        private void CmdScanAndRecognizeExecute()
        {
            // A missing mapping or a null recognition result ends the command quietly. Any
            // exception from mapping lookup, scanning or processing is shown as an emergency
            // notification with its stack trace instead of escaping the command.
            try
            {
                RecognitionTemplateMapping mapping = GetRecognitionMapping();
                if (mapping == null)
                    return;
                RecognitionResult recognitionResult = Context.CurrentWorkstation.RecognitionDevice.ScanAndRecognize(mapping.EngineTemplateId);
                if (recognitionResult != null)
                    ProcessRecognitionResult(recognitionResult);
            }
            catch (Exception ex)
            {
                Context.NotificationsManager.Show(NotificationLevel.Emergency, "Scanning and identification error".Loc(), ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Public so results that arrive another way can be applied too. The order matters: names
        /// are recased before mapping, and the document-type question comes before
        /// GetRecognitionMapping because the Regula path reads the selection. Each error from
        /// mapping is joined onto its own line of one notification.
        /// </summary>
        public void ProcessRecognitionResult(RecognitionResult recognitionResult)
        {

            // The "GuestNameNormalizeCase" setting defaults to true, so case is normalized unless
            // the setting turns it off.
            if (ConfigurationManager.Get("GuestNameNormalizeCase", true))
            {
                NormalizeCase(recognitionResult);
            }

            AskAboutFileType();

            RecognitionTemplateMapping mapping = GetRecognitionMapping();
            if (mapping == null)
                return;
            List<string> errors = mapping.MapRecognitionResult(recognitionResult, this);
            if (errors.Any())
            {
                Context.NotificationsManager.Show(NotificationLevel.Error, "Identification error".Loc(), Join("\n", errors));
            }
        }
        
        private bool CmdScanAndRecognizeCanExecute()
        {
            // Scanning is allowed only with a recognition device, an existing DocumentData and a
            // document type that the recognition configuration supports. The checks short-circuit
            // in this order, so DocumentData is never dereferenced while it is null.
            return Context.CurrentWorkstation.HasRecognitionDevice
                && DocumentData != null
                && Configuration.RecognitionConfiguration.IsDocumentSupported(DocumentData.DocumentType);
        }

        private DelegateCommand _cmdScannerSelect;

        public DelegateCommand CmdScannerSelect
        {
            get
            {
                return _cmdScannerSelect ?? (_cmdScannerSelect = new DelegateCommand(CmdScannerSelectExecute));
            }
        }

        private void CmdScannerSelectExecute()
        {
            // Opens the scanner selection dialog for the workstation's recognition device; the
            // dialog result is ignored.
            Context.ModalDialogService.ShowDialog<bool?>(new ScannerSelectionDialogViewModel(Context.CurrentWorkstation.RecognitionDevice));
        }
    }
}
