/*
 * Presents one reservation guest inside a booking: it wraps a ReservationGuest model, exposes its
 * editable fields (phones, visit purpose, legal representative, responsible person, custom fields)
 * and links the guest to a guest profile through four commands. Each profile command calls the
 * booking service with the parent BookingViewModel's model. The result, or the first entity of a
 * validation fault, is handed back through BookingViewModel.UpdateModel rather than written into
 * this view model. Two autocomplete sources feed the UI: one searches profiles by a split full
 * name, the other merges guests of the booking's split reservations with matching profiles. The
 * class also renames file attachments before saving and sets custom field values by code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Desktop.BookingModule.BookingWizard;
using Torvitro.HMS.Desktop.ClientsModule;
using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.GuestInfo;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Shared;
using Quirco.Common.Entities.Security;
using File = Torvitro.HMS.BL.Contracts.FileStorage.File;
using Torvitro.HMS.Desktop.Infrastructure.Files;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using System.IO;
using System.ServiceModel;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Operations;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.WPF.Behaviours;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Booking;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.DeviceIntergration.DocumentRecognition;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;
using Prism;
using Prism.Commands;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.BookingModule.Booking
{
  public sealed class GuestViewModel : GuestInfoBaseViewModel<ReservationGuest>, INotifyableOperationsStepsBuilder, IHasCustomFieldValueCollection, IHasIdentity, IFilesHolder, ICustomPropertyHandler
  {
    private readonly BookingModuleViewModelContext _context;
    private NamedCommand _cmdCreateGuestProfile;
    private NamedCommand _cmdUnbindGuestProfile;
    private NamedCommand _cmdPutGuestDataIntoGuestProfile;
    private NamedCommand _cmdBindGuestProfile;
    private GuestProfileViewModel _guestProfileViewModel;
    private AutoCompleteBoxItemsViewModel _fullNameAutoCompleteBoxItemsViewModel;
    private readonly ModelMap _modelMap;
    private ClientsModuleAutoCompleteBoxRegistry _clientsModuleAutoCompleteBoxRegistry;
    private string _guestProfileFullName;
    private NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel> _customFieldValues;

    /// <summary>
    /// Order matters: UpdateModel must run first so Model is set before its profile, itself and its
    /// legal representative are passed to the shared ModelMap. The profile name is read through
    /// GuestProfileViewModel, which creates its view model lazily when a profile is linked. The
    /// phone subscription keeps the command states current.
    /// </summary>
    public GuestViewModel(BookingViewModel bookingViewModel, BookingModuleViewModelContext context, ReservationGuest guest, ModelMap modelMap)
      : base(context, context.ConfigurationProvider, true)
    {
      _context = context;
      BookingViewModel = bookingViewModel;
      _modelMap = modelMap;
      UpdateModel(guest);
      _modelMap.ResolveReference(Model.GuestProfile, null);
      _modelMap.ResolveReference(Model, null);
      _modelMap.ResolveReference(Model.LegalRepresentative, null);
      GuestProfileFullName = GuestProfileViewModel == null ? string.Empty : GuestProfileViewModel.FullName;
      Phones.CollectionChanged += GuestPhones_CollectionChanged;
    }

    /// <summary>
    /// Command availability (CanCreateGuestProfile and the others) is re-evaluated whenever a phone
    /// is added or removed.
    /// </summary>
    void GuestPhones_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      UpdateCommands();
    }

    /// <summary>
    /// Each command is created on first access and requires the Booking_Modify permission. Its
    /// CanExecute delegates to the matching Can* property.
    /// </summary>
    public NamedCommand CmdCreateGuestProfile
    {
      get { return _cmdCreateGuestProfile ?? (_cmdCreateGuestProfile = new NamedCommand(Loc("Create"), new DelegateCommand(CmdCreateGuestProfileExecute, CmdCreateGuestProfileCanExecute)).WithExecutePermissions(TorvitroPermission.Booking_Modify)); }
    }

    public NamedCommand CmdPutGuestDataIntoGuestProfile
    {
      get { return _cmdPutGuestDataIntoGuestProfile ?? (_cmdPutGuestDataIntoGuestProfile = new NamedCommand(Loc("Save to profile"), new DelegateCommand(PutGuestDataIntoGuestProfileExecute, PutGuestDataIntoGuestProfileCanExecute)).WithExecutePermissions(TorvitroPermission.Booking_Modify)); }
    }

    public NamedCommand CmdUnbindGuestProfile
    {
      get { return _cmdUnbindGuestProfile ?? (_cmdUnbindGuestProfile = new NamedCommand(Loc("Detach"), new DelegateCommand(CmdUnbindGuestProfileExecute, CmdUnbindGuestProfileCanExecute)).WithExecutePermissions(TorvitroPermission.Booking_Modify)); }
    }

    public NamedCommand CmdBindGuestProfile
    {
      get { return _cmdBindGuestProfile ?? (_cmdBindGuestProfile = new NamedCommand(Loc("Attach"), new DelegateCommand(CmdBindGuestProfileExecute, CmdBindGuestProfileCanExecute)).WithExecutePermissions(TorvitroPermission.Booking_Modify)); }
    }

    /// <summary>
    /// The getter returns the first phone's number, or an empty string when there are none.
    /// </summary>
    public string PrimaryGuestPhone
    {
      get
      {
        if (!Phones.Any())
          return string.Empty;

        return Phones[0].PhoneNumber;
      }
      set
      {
        // Writing a number with no phones present first adds an entry, so Phones[0] always exists
        // below.
        if (!Phones.Any())
          Phones.AddNewItem();

        if (Phones[0].PhoneNumber == value)
          return;

        Phones[0].PhoneNumber = value;

        // Clearing the number removes the first entry, so an emptied field drops the phone instead
        // of keeping a blank row.
        if (string.IsNullOrEmpty(Phones[0].PhoneNumber))
          Phones.Remove(Phones[0]);

        OnPropertyChanged(() => PrimaryGuestPhone);
      }
    }

    [UiAspect]
    public string GuestProfileFullName
    {
      get { return _guestProfileFullName; }
      set
      {
        if (_guestProfileFullName == value)
          return;

        _guestProfileFullName = value;
        OnPropertyChanged(() => GuestProfileFullName);
      }
    }

    [ChildViewModel]
    public NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel> CustomFieldValues
    {
      get
      {
        // Built once, and only when the model has a custom field list; otherwise this returns
        // null. Each CustomFieldValue is wrapped in a CustomFieldValueViewModel, and new items
        // start as empty CustomFieldValue objects. Sorting by SortOrder happens only at creation,
        // and the cached field is never reset in this class.
        if (_customFieldValues == null && Model.CustomFieldValues != null)
        {
          _customFieldValues = new NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel>(
            Model.CustomFieldValues,
            cfv =>
              new CustomFieldValueViewModel(cfv, Dictionaries),
            () => new CustomFieldValue());
         _customFieldValues.Sort(a => a.SortOrder);
        }

        return _customFieldValues;
      }
    }

    /// <summary>
    /// Same lookup as PrimaryGuestPhone, but it returns null instead of an empty string when there
    /// is no phone.
    /// </summary>
    public string Phone
    {
      get
      {
        if (Phones != null && Phones.Count > 0)
            return Phones[0].PhoneNumber;
        return null;
      }
    }
    
    private bool CmdBindGuestProfileCanExecute()
    {
      return CanBindGuestProfile;
    }

    private void CmdBindGuestProfileExecute()
    {
      PutSelectedProfileIntoGuestDataExecute();
    }

    private bool CmdUnbindGuestProfileCanExecute()
    {
      return CanUnbindGuestProfile;
    }

    public bool CanEditProfile
    {
      // Profile fields are editable only while no profile is linked to the guest.
      get { return Model.GuestProfile == null; }
    }

    public bool CanBindGuestProfile
    {
      // Attaching needs an unlinked guest and a chosen profile view model, for example one picked
      // from the autocomplete.
      get { return Model.GuestProfile == null && GuestProfileViewModel != null; }
    }

    public bool CanCreateGuestProfile
    {
      // A profile can be created only for an unlinked guest that has a last name.
      get { return !string.IsNullOrEmpty(LastName) && (Model.GuestProfile == null); }
    }

    public bool CanPutGuestDataIntoGuestProfile
    {
      // Saving into the profile is offered only when a profile is linked and the guest data
      // differs from it according to GuestInfoBaseComparer.
      get { return Model.GuestProfile != null && GuestProfileViewModel != null && !IsSyncedWithProfile; }
    }

    public bool CanUnbindGuestProfile
    {
      get { return Model.GuestProfile != null; }
    }

    public string BirthPlaceString
    {
      get { return Model.GetBirthPlace(); }
    }

    private void CmdUnbindGuestProfileExecute()
    {
      // Runs as a confirmable operation. The manager supplies the notification container to the
      // factory and routes the outcome to the complete or error handler.
      new NotifyableOperationsManager<BookingModel>(_context.TaskManager, _context.ModalDialogService)
        .ExecuteConfirmableOperationWithNoPayload(
          CreateUnbindGuestProfileOperation, OnUnbindGuestProfileComplete, OnUnbindGuestProfileError);
    }

    private Operation<BookingModel> CreateUnbindGuestProfileOperation(NotificationContainer container)
    {
      return new Operation<BookingModel>(Loc("Detach a profile"),
        BookingViewModel.BookingService.UnbindGuestProfileFromGuestAsync(BookingViewModel.Model, Model, container), true);
    }

    private bool OnUnbindGuestProfileError(Exception arg)
    {
      // A validation fault carries booking models: the first one replaces the parent's model and
      // the error counts as handled. Any other exception goes to the context's ExceptionHandler.
      var validationFault = arg as FaultException<ValidationFault<BookingModel>>;
      if (validationFault != null)
      {
        BookingViewModel.UpdateModel(validationFault.Detail.Entities.First());
        return true;
      }

      return Context.ExceptionHandler(arg);
    }

    private void OnUnbindGuestProfileComplete(BookingModel obj)
    {
      Context.NotificationsManager.Show(NotificationLevel.Information, Loc("The profile has been detached from the user"));
      HasChanges = true;
      // GuestProfileId is cleared on the returned booking model before the parent reloads from it.
      obj.GuestProfileId = null;
      BookingViewModel.UpdateModel(obj);
    }

    public AutoCompleteBoxItemsViewModel FullNameAutoCompleteBoxItemsViewModel
    {
      get
      {
        return _fullNameAutoCompleteBoxItemsViewModel ??
          (_fullNameAutoCompleteBoxItemsViewModel = new AutoCompleteBoxItemsViewModel(_context.TaskManager,
            (guestFullName) =>
            {
              // The name is trimmed and split on single spaces: the first token is the last name,
              // the second the first name and the third the middle name; further tokens are
              // ignored. "Smith John Paul" gives Smith/John/Paul. "Smith  John", with a double
              // space, gives tokens "Smith", "" and "John", so FirstName is empty and MiddleName
              // is John.
              var lnfn = guestFullName.Trim().Split(' ');
              var lastName = "";
              var firstName = "";
              var middleName = "";
              if (lnfn.Length > 0)
                lastName = lnfn[0];
              if (lnfn.Length > 1)
                firstName = lnfn[1];
              if (lnfn.Length > 2)
                middleName = lnfn[2];

              // The task is created unstarted and blocks on the async service call's Result inside
              // its own body.
              return new Operation<System.Collections.IEnumerable>(Loc("Loading a list of guest profiles"),
                new System.Threading.Tasks.Task<System.Collections.IEnumerable>(() =>
                  _context.ClientService.GetGuestProfilesByFilterAsync(new GuestProfileFilter
                  {
                    LastName = lastName,
                    FirstName = firstName,
                    MiddleName = middleName
                  }).Result.AsEnumerable()), false);
            },
            false, true, CreateViewModels));
      }
    }

    IEnumerable CreateViewModels(IEnumerable models)
    {
      // Only GuestProfile items are kept. Each is passed through the ModelMap before being
      // wrapped. Select is lazy, so the wrappers are rebuilt on every enumeration.
      return models.OfType<GuestProfile>().Select(model =>
        new GuestProfileViewModel(_context.ToClientModuleContext(),
          _modelMap.ResolveReference(model, null), true));
    }

    public BookingViewModel BookingViewModel { get; }

    public bool IsSyncedWithProfile
    {
      get
      {
        // A guest without a profile counts as synced, which keeps CanPutGuestDataIntoGuestProfile
        // false.
        if (Model.GuestProfile == null)
          return true;

        return GuestInfoBase.GuestInfoBaseComparer.Equals(Model, Model.GuestProfile);
      }
    }

    [ChildViewModel]
    public GuestProfileViewModel GuestProfileViewModel
    {
      get
      {
        // Created from Model.GuestProfile on first read. It stays null while no profile is linked
        // and nothing has been assigned.
        if (_guestProfileViewModel == null && Model.GuestProfile != null)
          _guestProfileViewModel = new GuestProfileViewModel(_context.ToClientModuleContext(), Model.GuestProfile, false);
        return _guestProfileViewModel;
      }
      set
      {
        // The setter only replaces the view model; Model.GuestProfile is unchanged until a bind
        // operation returns a new booking model. A missing custom field list on the assigned
        // profile is replaced by an empty one. Commands are refreshed because CanBindGuestProfile
        // and CanPutGuestDataIntoGuestProfile depend on this value.
        _guestProfileViewModel = value;
        if (_guestProfileViewModel?.Model != null && _guestProfileViewModel.Model.CustomFieldValues == null)
          _guestProfileViewModel.Model.CustomFieldValues = new List<CustomFieldValue>();
        UpdateCommands();
        OnPropertyChanged(() => GuestProfileViewModel);
      }
    }

    public string VehicleInfo
    {
      get { return Model.VehicleInfo; }
      set
      {
        Model.VehicleInfo = value;
        OnPropertyChanged(()=>VehicleInfo);
      }
    }

    public long? VisitPurposeId
    {
      get { return Model.VisitPurposeId; }
      set
      {
        if (Model.VisitPurposeId == value)
          return;
        Model.VisitPurposeId = value;
        OnPropertyChanged(() => VisitPurposeId);
      }
    }

    public VisitPurposeViewModel VisitPurpose
    {
      get { return Context.Dictionaries.VisitPurpose.Get(Model.VisitPurposeId); }
      set
      {
        // Assigning null always clears the id and raises a notification, even when it was already
        // null. A non-null value raises one only when its id differs. VisitPurposeId is not
        // notified here.
        if (value == null || Model.VisitPurposeId != value.Id)
        {
          Model.VisitPurposeId = value?.Id;
          OnPropertyChanged(() => VisitPurpose);
        }
      }
    }

    public GuestInfoBaseSimpleViewModel LegalRepresentative
    {
      get {
        // A new wrapper is built on every read, so two reads never return the same instance.
        if (Model?.LegalRepresentative == null)
          return null;

        return new GuestInfoBaseSimpleViewModel(_context.ToClientModuleContext(), Model.LegalRepresentative);
      }
      set
      {
        // Models are compared by reference. Assigning null clears both the navigation value and
        // LegalRepresentativeId.
        if (Model.LegalRepresentative == value?.Model)
          return;
        Model.LegalRepresentative = _modelMap.ResolveReference(value?.Model, null);
        Model.LegalRepresentativeId = value?.Model.Id;
        OnPropertyChanged(() => LegalRepresentative);
      }
    }

    public long? LegalRepresentativeGuestInfoBaseId
    {
      get { return Model.LegalRepresentativeId; }
      set
      {
        if (Model.LegalRepresentativeId == value)
          return;
        Model.LegalRepresentativeId = value;
        OnPropertyChanged(()=>LegalRepresentativeGuestInfoBaseId);
      }
    }

    private AutoCompleteBoxItemsViewModel _guestInfoBaseFullNameAutoCompleteBoxItemsViewModel;
    public AutoCompleteBoxItemsViewModel GuestInfoBaseFullNameAutoCompleteBoxItemsViewModel
    {
      get {
        // Candidates come in this order: every guest of this booking's reservation, every guest of
        // the other split reservations (those whose Id differs from this booking's), then up to 20
        // profiles matching the typed text with fuzzy search off. Only the profile search uses the
        // text; the reservation guests are added unfiltered. Every candidate is wrapped in a
        // GuestInfoBaseSimpleViewModel.
        if (_guestInfoBaseFullNameAutoCompleteBoxItemsViewModel == null)
          _guestInfoBaseFullNameAutoCompleteBoxItemsViewModel = new AutoCompleteBoxItemsViewModel(_context.TaskManager,
            guestFullName => new Operation<System.Collections.IEnumerable>(Loc("Load guest profiles"),
              new System.Threading.Tasks.Task<System.Collections.IEnumerable>(() =>
              {
                var candidates = new List<GuestInfoBase>();
                var bookingGuests = BookingViewModel.Model.Reservation.ReservationGuests;     
                candidates.AddRange(bookingGuests);

                var otherSplitReservations = from sr in BookingViewModel.SplitReservations
                  where sr.Id != BookingViewModel.Id
                  select sr;

                var otherReservationsGuests = from sr in otherSplitReservations
                  let rgs = sr.Model.Reservation.ReservationGuests
                  from g in rgs
                  select g;

                candidates.AddRange(otherReservationsGuests);


                var guestProfiles = _context.ClientService.GetGuestProfilesByFilterAsync(new GuestProfileFilter
                { Query = guestFullName, Limit = 20, FuzzySearch = false }).Result.AsEnumerable();

                candidates.AddRange(guestProfiles);
                return candidates;
              }), false),
            false, false,
            models => models.OfType<GuestInfoBase>().Select(gp =>
                new GuestInfoBaseSimpleViewModel(_context.ToClientModuleContext(),
                  gp))
            );
        return _guestInfoBaseFullNameAutoCompleteBoxItemsViewModel;
      }
    }

    private UserProfileViewModel[] _responsiblePersons;

    [UiAspect]
    public UserProfileViewModel[] ResponsiblePersons
    {
      get
      {
        // The context must provide a ResponsiblePersonSource before this list is read; otherwise
        // it throws.
        if (Context.ResponsiblePersonSource == null)
          throw new InvalidOperationException("GuestProfile should be initialized with GuestRegistrationResponsibleSource instance");

        // The list is loaded once and cached, so later changes in the source are not seen by this
        // view model.
        return _responsiblePersons ?? (
          _responsiblePersons = Context.ResponsiblePersonSource.GetResponsiblePersons().Select(c =>
            new UserProfileViewModel(c, Context.Dictionaries)).ToArray());
      }
    }

    public UserProfileViewModel ResponsiblePerson
    {
      get {
        // The id is looked up in the cached list; null results when no id is set or no entry
        // matches.
        if (Model.ResponsiblePersonId.HasValue)
          return ResponsiblePersons.FirstOrDefault(up => up.Id == Model.ResponsiblePersonId);
        return null;
      }
      set
      {
        // The comparison uses the id, which is the value that is kept.
        if (Model.ResponsiblePersonId == value?.Id)
          return;

        // The navigation object is dropped so the model holds only the new id, not a stale
        // ResponsiblePerson.
        Model.ResponsiblePerson = null;

        Model.ResponsiblePersonId = value?.Id;
        OnPropertyChanged(() => ResponsiblePerson);
      }
    }

    public string PreviousVisitAddress
    {
      get { return Model.PreviousVisitAddress; }
      set
      {
        Model.PreviousVisitAddress = value;
        OnPropertyChanged(() => PreviousVisitAddress);
      }
    }

    public override void UpdateCommands()
    {
      // Base commands refresh first. Touching the four properties also creates any command not yet
      // built.
      base.UpdateCommands();
      CmdPutGuestDataIntoGuestProfile.RaiseCanExecuteChanged();
      CmdCreateGuestProfile.RaiseCanExecuteChanged();
      CmdUnbindGuestProfile.RaiseCanExecuteChanged();
      CmdBindGuestProfile.RaiseCanExecuteChanged();
    }

    private void PutSelectedProfileIntoGuestDataExecute()
    {
      // Nothing to attach without a selected profile.
      if (GuestProfileViewModel == null)
        return;

      new NotifyableOperationsManager<BookingModel>(_context.TaskManager, _context.ModalDialogService)
        .ExecuteConfirmableOperationWithNoPayload(
          CreatePutSelectedProfileIntoGuestDataOperation, OnPutSelectedProfileIntoGuestDataComplete, OnPutSelectedProfileIntoGuestDataError);
    }

    private Operation<BookingModel> CreatePutSelectedProfileIntoGuestDataOperation(NotificationContainer container)
    {
      GuestProfile guestProfile = null;
      if (GuestProfileViewModel.Model != null)
      {
        guestProfile = GuestProfileViewModel.Model;
        // The selected profile's custom field list is replaced with an empty one before the
        // request is built. This changes the profile model held by GuestProfileViewModel.
        guestProfile.CustomFieldValues = new List<CustomFieldValue>();
      }

      return new Operation<BookingModel>(Loc("Loading from a selected profile"),
        BookingViewModel.BookingService.PutGuestProfileIntoGuestDataAsync(
          new ServiceRequest<BookingModel, GuestProfile>(BookingViewModel.Model, guestProfile), Model, container), true);
    }

    private bool CmdCreateGuestProfileCanExecute()
    {
      return CanCreateGuestProfile;
    }

    private void CmdCreateGuestProfileExecute()
    {
      // This instance is passed as the steps builder, so notifications raised during creation get
      // wizard steps from GetStep. The payload type is GuestProfileSaveRequest.
      new NotifyableOperationsManager<BookingModel, GuestProfileSaveRequest>(_context.TaskManager, _context.ModalDialogService, null, this)
        .ExecuteConfirmableOperation(
          CreateGuestProfileOperation, OnCreateGuestProfileComplete, OnCreateGuestProfileError);
    }

    private Operation<BookingModel> CreateGuestProfileOperation(NotificationContainer<GuestProfileSaveRequest> container)
    {
      // A payload already in the container is reused; otherwise a request is built with the flags
      // true, false. Container is reassigned either way so the request points at the current
      // container.
      var request = container.Payload ?? new GuestProfileSaveRequest(true, false, container);
      request.Container = container;
      return new Operation<BookingModel>(Loc("Creating a guest profile"),
        BookingViewModel.BookingService.PutGuestDataIntoGuestProfileAsync(BookingViewModel.Model, Model, request), true);
    }

    private bool OnCreateGuestProfileError(Exception arg)
    {
      var validationFault = arg as FaultException<ValidationFault<BookingModel>>;
      if (validationFault != null)
      {
        BookingViewModel.UpdateModel(validationFault.Detail.Entities.First());
        return true;
      }

      // Unlike the unbind and save handlers, any other exception is not passed to
      // ExceptionHandler; this returns false.
      return false;
    }

    private void OnCreateGuestProfileComplete(BookingModel obj)
    {
      Context.NotificationsManager.Show(NotificationLevel.Information, Loc("New guest profile") + " " + Loc("was created"));
      HasChanges = true;
      BookingViewModel.UpdateModel(obj);
    }

    private void PutGuestDataIntoGuestProfileExecute()
    {
      // Runs directly through the TaskManager, without confirmation, with a fresh empty
      // NotificationContainer and the flags false, true, the reverse of the create request.
      _context.TaskManager.Execute(new Operation<BookingModel>(Loc("Saving to an attached profile"),
        BookingViewModel.BookingService.PutGuestDataIntoGuestProfileAsync(
          BookingViewModel.Model, Model,
          new GuestProfileSaveRequest(false, true, new NotificationContainer())),true),
        (obj) => OnPutGuestDataIntoGuestProfileComplete(obj), OnPutGuestDataIntoGuestProfileError);
    }

    private bool OnPutGuestDataIntoGuestProfileError(Exception arg)
    {
      var validationFault = arg as FaultException<ValidationFault<BookingModel>>;
      if (validationFault != null)
      {
        BookingViewModel.UpdateModel(validationFault.Detail.Entities.First());
        return true;
      }

      return Context.ExceptionHandler(arg);
    }


    private void OnPutGuestDataIntoGuestProfileComplete(BookingModel obj)
    {
      Context.NotificationsManager.Show(NotificationLevel.Information, Loc("User data has been saved to a profile"));
      HasChanges = true;
      BookingViewModel.UpdateModel(obj);
    }

    private bool PutGuestDataIntoGuestProfileCanExecute()
    {
      return CanPutGuestDataIntoGuestProfile;
    }

    private bool OnPutSelectedProfileIntoGuestDataError(Exception arg)
    {
      var validationFault = arg as FaultException<ValidationFault<BookingModel>>;
      if (validationFault != null)
      {
        BookingViewModel.UpdateModel(validationFault.Detail.Entities.First());
        return true;
      }

      return false;
    }

    private void OnPutSelectedProfileIntoGuestDataComplete(BookingModel obj)
    {
      Context.NotificationsManager.Show(NotificationLevel.Information, Loc("The profile was attached to a guest"));
      HasChanges = true;
      BookingViewModel.UpdateModel(obj);
    }

    protected override void OnModelUpdated()
    {
      // DocumentData is guaranteed non-null before the base class processes the model.
      if (Model.DocumentData == null)
        Model.DocumentData = new DocumentData();

      base.OnModelUpdated();
      UpdateCommands();
      // Identity and AlternateIdentity depend on the model's Guid and GuestProfileId, so listeners
      // are told after every model update.
      OnIdentityChanged?.Invoke(this, EventArgs.Empty);
    }

    public NotificationsWizardStepViewModel GetStep(Notification notification, NotificationContainer notificationContainer, object extraData)
    {
      // Steps come from a new ClientsModuleStepsBuilder given this module's context; extraData is
      // not used.
      return new ClientsModule.ClientsModuleStepsBuilder().GetStep(notification, notificationContainer, _context);
    }

    #region Implementation of IHasIdentity
    public Identity Identity => new Identity("ReservationGuest", Model.Guid.ToString());
    /// <summary>
    /// Set only when the guest is linked to a profile; otherwise null.
    /// </summary>
    public Identity AlternateIdentity => Model.GuestProfileId.HasValue ? 
      new Identity("GuestProfile", Model.GuestProfileId.ToString()) 
      : null;
    public event EventHandler<EventArgs> OnIdentityChanged;
    #endregion

    #region Implementation of IFilesHolder

    public bool CanAcceptSaveFileEvent(AddFileEventArgs @event)
    {
      // A file is accepted only while the booking view is active and this guest is its selected
      // guest.
      return
        ((IActiveAware)BookingViewModel).IsActive &&
        this.Equals(BookingViewModel.SelectedGuest);
    }

    public File[] BeforeSave(File[] files)
    {
      // The flag defaults to false when the setting is absent.
      var askAboutType = ConfigurationManager.Get<bool>("FileAttachments:AskAboutFileType", false);
      if (askAboutType)
      {
        // The user is asked once per file, and the chosen codes are matched to files by index.
        // With codes ["X", ""], file 0 "a.jpg" becomes "X.a.jpg" and file 1 keeps its name.
        AskAboutFileType(files.Length);
        for (var i = 0; i < files.Length; i++)
        {
          var file = files[i];
          if (SelectedDocumentTypeSystemCodes.Count > i && 
            !string.IsNullOrEmpty(SelectedDocumentTypeSystemCodes[i]))
          {
            file.Metadata.FileName = SelectedDocumentTypeSystemCodes[i] +
                                     @"." + file.Metadata.FileName;
          }
          // Each file's data is copied into a MemoryStream rewound to the start. The original
          // stream is rewound too, and the copy replaces it in the file.
          var ms = new MemoryStream();
          file.FileData.CopyTo(ms);
          ms.Seek(0, SeekOrigin.Begin);
          file.FileData.Seek(0, SeekOrigin.Begin);
          file.FileData = ms;
        }

        // Codes are cleared after each save so they do not carry over to the next batch.
        SelectedDocumentTypeSystemCodes.Clear();
      }
      else if (SelectedDocumentTypeSystemCodes.Any())
      {
        // Without the prompt, a code already selected is applied to every file; only the first
        // code is used.
        var typeSystemCode = SelectedDocumentTypeSystemCodes.First();
        for (var i = 0; i < files.Length; i++)
        {
          var file = files[i];
          file.Metadata.FileName = typeSystemCode +
                                   @"." + file.Metadata.FileName;
        }
        SelectedDocumentTypeSystemCodes.Clear();
      }
      return files;
    }
    #endregion

    #region Implementation ICustomPropertyHandler
    public bool SetPropertyValue(string propertyName, string value)
    {
      // The first custom field whose code equals the name is chosen. Only Text and Reference
      // fields accept a value. Anything else, or a missing custom field list, returns false.
      var customField = CustomFieldValues?.FirstOrDefault(cfv => cfv.CustomField.Code == propertyName);
      if (customField != null 
        && (customField.CustomField.CustomFieldType == CustomFieldType.Text
        || customField.CustomField.CustomFieldType == CustomFieldType.Reference)
        )
      {
        customField.StringValue = value;
        return true;
      }
      return false;
    }
    #endregion

    /// <summary>
    /// The explicit interface member exposes the base view model's Context.
    /// </summary>
    Infrastructure.ViewModels.ViewModelContext IHasIdentity.Context => Context;
  }
}
