/*
 * Backs the card for an out-of-order (repair) request in two modes. Single mode creates or edits
 * the one RepairRequest held as Model. Group mode builds candidate requests from the selected
 * rooms, room types and locations, and saves the ones the user ticks. Most editable properties
 * write into Model and then call UpdatePossibleRepairRequests; for a new request in group mode,
 * that asks the property service for generated candidates, and OnUpdateComplete turns the reply
 * into child instances of this same class. For a saved request, many setters also call
 * UpdateRepairRequest, which saves at once when SaveOnPropertyChanged is on. Saving and status
 * changes run as asynchronous operations whose callbacks replace the model and post notifications.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.ServiceModel;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.RepairRequests;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Prism.Commands;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.RepairRequests
{
    /// <summary>
    /// One instance serves as the open card, and further instances built with the shorter
    /// constructor serve as the candidate rows in PossibleRepairRequests.
    /// </summary>
    public sealed class RepairRequestViewModel : EntityCardViewModel<RepairRequest>
    {
        private readonly IClientContext _clientContext;
        private readonly ViewModelContext _context;
        private readonly PropertyModuleNavigationViewModel _propertyNavigationViewModel;
        private readonly IPropertyServiceAsync _propertyServiceAsync;
        private NamedCommand _cmdCloseRepairRequest;
        private NamedCommand _cmdReopenRepairRequest;
        private List<KeyValuePair<bool, string>> _creationModes;
        private ObservableCollection<RepairRequestViewModel> _possibleRepairRequests;
        private long? _roomTypeId;
        private ObservableCollection<TreeNodeDecoratorViewModel<RoomTypeViewModel>> _roomTypeRoomsCollection;
        private ObservableCollection<LocationViewModel> _selectedLocations;
        private ObservableCollection<RepairRequestViewModel> _selectedPossibleRepairRequests;
        private ObservableCollectionEx<ITreeNode> _selectedRoomTypeRooms;
        /// <summary>
        /// Starts true and is only changed through the SingleCreationMode setter, so instances made
        /// with the first constructor, including candidate rows, stay in single mode.
        /// </summary>
        private bool _singleCreationMode = true;
        private TagsViewModel _tags;
        private List<OutOfOrderType> _allOutOfOrderTypes;
        /// <summary>
        /// Null until Assignees is first read; Assignee and CoAssignee return null before that
        /// happens.
        /// </summary>
        private RepairAssigneeViewModel[] _assignees;

        /// <summary>
        /// Wraps an existing or blank model. SaveOnPropertyChanged keeps its default of false on
        /// this path, so edits to instances built only through this constructor never trigger
        /// UpdateRepairRequest's save.
        /// </summary>
        public RepairRequestViewModel(PropertyModuleNavigationViewModel propertyNavigationViewModel, RepairRequest repairRequest, IPropertyServiceAsync propertyServiceAsync,
            IInfrastructureServiceAsync infrastructureService, ViewModelContext context, IClientContext clientContext, bool loadModelOnActivation = false) : base(context, loadModelOnActivation)
        {
            WithInfrastructureService(infrastructureService);

            _propertyServiceAsync = propertyServiceAsync;
            _context = context;
            _clientContext = clientContext;

            _propertyNavigationViewModel = propertyNavigationViewModel;

            // Runs before CheckOutOfOrderIsEnabled, which reads StartDate through Model.
            UpdateModel(repairRequest);

            // The out-of-order field's enablement is decided here from the start date and is not
            // re-evaluated by later edits.
            CheckOutOfOrderIsEnabled();
        }
        /// <summary>
        /// Card constructor that picks the creation mode from the preselected ids. Exactly one room
        /// id and no room type ids gives single mode on that room. Any other combination gives
        /// group mode with the matching tree nodes preselected, including null or empty room ids.
        /// </summary>
        public RepairRequestViewModel(PropertyModuleNavigationViewModel propertyNavigationViewModel, RepairRequest repairRequest, IPropertyServiceAsync propertyServiceAsync,
            IInfrastructureServiceAsync infrastructureService, ViewModelContext context, IClientContext clientContext, ICollection<long> roomIds, ICollection<long> roomTypeIds, bool forceUpdateGroupRequests = false)
            : this(propertyNavigationViewModel, repairRequest, propertyServiceAsync, infrastructureService, context, clientContext)
        {
            // Set before SingleCreationMode, whose setter overwrites it with the opposite of the
            // mode: false in single mode, true in group mode.
            SaveOnPropertyChanged = true;

            if (roomIds != null && roomIds.Count == 1 && (roomTypeIds == null || !roomTypeIds.Any()))
            {
                SingleCreationMode = true;
                // If the id is not in the room dictionary, FirstOrDefault yields null and the Room
                // setter stores 0.
                Room =
                    Dictionaries.Room.FirstOrDefault(r => r.Id == roomIds.First());
            }
            else
            {
                SingleCreationMode = false;
                if (roomIds != null && roomIds.Any())
                {
                    // Rooms are looked up among the child nodes of the room type tree. A room
                    // whose type is filtered out of RoomTypeRoomsCollection, or that is inactive
                    // or deleted, is therefore not preselected.
                    var rooms = RoomTypeRoomsCollection.SelectMany(r => r.ChildNodes.OfType<TreeNodeDecoratorViewModel<RoomViewModel>>().Where(tdVm => roomIds.Contains(tdVm.ViewModel.Id)));
                    // The additions are bracketed by MuteEvents and UnmuteEvents on the collection
                    // whose CollectionChanged handler starts a server refresh.
                    SelectedRoomTypeRooms.MuteEvents();
                    foreach (var room in rooms)
                        SelectedRoomTypeRooms.Add(room);
                    SelectedRoomTypeRooms.UnmuteEvents();
                }
                if (roomTypeIds != null && roomTypeIds.Any())
                {
                    var roomTypes = RoomTypeRoomsCollection.Where(tdVm => roomTypeIds.Contains(tdVm.ViewModel.Id)).ToList();
                    SelectedRoomTypeRooms.MuteEvents();
                    foreach (var roomType in roomTypes)
                        SelectedRoomTypeRooms.Add(roomType);
                    SelectedRoomTypeRooms.UnmuteEvents();
                }

                // Lets the caller ask for one candidate refresh once the preselection is in place.
                if (forceUpdateGroupRequests)
                    UpdatePossibleRepairRequests();
            }

        }

        /// <summary>
        /// Switching mode flips SaveOnPropertyChanged to the opposite value and re-evaluates
        /// commands, because CmdSaveCanExecute has extra requirements in group mode. There is no
        /// equality check, so the notification fires even when the value is unchanged.
        /// </summary>
        [UiAspect]
        public bool SingleCreationMode
        {
            get
            {
                return _singleCreationMode;
            }
            set
            {
                _singleCreationMode = value;
                SaveOnPropertyChanged = !value;
                OnPropertyChanged("SingleCreationMode");
                InvalidateCommands();
            }
        }

        /// <summary>
        /// Built once on first read: a leading entry with a null code, labelled minor repair,
        /// followed by the dictionary's types. The null-code entry is what OutOfOrderType returns
        /// when Model.OutOfOrderType is null.
        /// </summary>
        public List<OutOfOrderType> AllOutOfOrderTypes
        {
            get
            {
                if (_allOutOfOrderTypes == null)
                {
                    _allOutOfOrderTypes = new List<OutOfOrderType>
                    {
                        new OutOfOrderType(null, "Minor repair".Loc())
                    };
                    _allOutOfOrderTypes.AddRange(Dictionaries.OutOfOrderType);
                }
                return _allOutOfOrderTypes;
            }
        }

        /// <summary>
        /// Can execute whenever the status is not Closed. InitializeMainCommands only shows it for
        /// a saved request whose status is Opened. Execution is also tied to the two listed close
        /// permissions.
        /// </summary>
        public NamedCommand CmdCloseRepairRequest
        {
            get
            {
                return _cmdCloseRepairRequest ?? (_cmdCloseRepairRequest =
                    new NamedCommand("Completed".Loc(), new DelegateCommand(CloseRepairRequestExecute, () => Status != global::Torvitro.HMS.Entities.RepairRequestStatus.Closed))
                        .WithExecutePermissionGroups(new List<Permission> { TorvitroPermission.Repair_CloseAll, TorvitroPermission.Repair_Close }));
            }
        }

        /// <summary>
        /// Can execute whenever the status is not Opened; it is shown only for a saved request
        /// whose status is Closed. Execution is tied to the two listed reopen permissions.
        /// </summary>
        public NamedCommand CmdReopenRepairRequest
        {
            get
            {
                return _cmdReopenRepairRequest ?? (_cmdReopenRepairRequest =
                    new NamedCommand("Reopen repair".Loc(), new DelegateCommand(ReopenRepairRequestExecute, () => Status != global::Torvitro.HMS.Entities.RepairRequestStatus.Opened))
                        .WithExecutePermissionGroups(new List<Permission> { TorvitroPermission.Repair_ReopenAll, TorvitroPermission.Repair_Reopen }));
            }
        }

        /// <summary>
        /// Options for a mode selector; each bool key is the value written to SingleCreationMode.
        /// </summary>
        public List<KeyValuePair<bool, string>> CreationModes
        {
            get
            {
                return _creationModes ?? (_creationModes = new List<KeyValuePair<bool, string>>
                {
                    new KeyValuePair<bool, string>(true, "Create a request".Loc()),
                    new KeyValuePair<bool, string>(false, "Create several requests".Loc())
                });
            }
        }

        /// <summary>
        /// When true, UpdateRepairRequest saves a request that already exists after each edit that
        /// calls it.
        /// </summary>
        public bool SaveOnPropertyChanged { get; set; }

        public IEnumerable<RoomViewModel> AvailableForRepairRequestsRooms
        {
            // Only active, undeleted rooms whose room type allows repair requests.
            get { return Dictionaries.Room.Where(r => !r.DeletedDate.HasValue && r.RoomType.CanHaveRepairRequest && r.IsActive); }
        }

        /// <summary>
        /// Created on first read with a handler that refreshes the candidates on every change to
        /// the location selection.
        /// </summary>
        public ObservableCollection<LocationViewModel> SelectedLocations
        {
            get
            {
                if (_selectedLocations == null)
                {
                    _selectedLocations = new ObservableCollection<LocationViewModel>();
                    _selectedLocations.CollectionChanged += _selectedLocations_CollectionChanged;
                }
                return _selectedLocations;
            }
        }

        /// <summary>
        /// Tree used for group selection, built once. Each active, undeleted room type that allows
        /// repair requests becomes a node, and its child factory yields that type's active,
        /// undeleted rooms. Room nodes get no child factory.
        /// </summary>
        public ObservableCollection<TreeNodeDecoratorViewModel<RoomTypeViewModel>> RoomTypeRoomsCollection
        {
            get
            {
                return _roomTypeRoomsCollection ??
                       (_roomTypeRoomsCollection = new ObservableCollection<TreeNodeDecoratorViewModel<RoomTypeViewModel>>(
                           Dictionaries.RoomType.Where(rt => rt.CanHaveRepairRequest && !rt.DeletedDate.HasValue && rt.IsActive)
                               .Select(rt =>
                                   new TreeNodeDecoratorViewModel<RoomTypeViewModel>(rt, r => r.DisplayName,
                                       rtNode =>
                                           Dictionaries.Room.Where(
                                               r => r.RoomTypeId == rtNode.ViewModel.Id && !r.DeletedDate.HasValue && r.IsActive)
                                               .Select(
                                                   r =>
                                                       new TreeNodeDecoratorViewModel<RoomViewModel>(r, rVM => rVM.DisplayName, null))))));
            }
        }

        /// <summary>
        /// Holds a mix of room-type nodes and room nodes; UpdatePossibleRepairRequests splits them
        /// by node type. Every change triggers a candidate refresh.
        /// </summary>
        public ObservableCollectionEx<ITreeNode> SelectedRoomTypeRooms
        {
            get
            {
                if (_selectedRoomTypeRooms == null)
                {
                    _selectedRoomTypeRooms = new ObservableCollectionEx<ITreeNode>();
                    _selectedRoomTypeRooms.CollectionChanged += SelectedRoomTypeRoomsCollectionChanged;
                }
                return _selectedRoomTypeRooms;
            }
        }

        /// <summary>
        /// Candidates the user has ticked for saving in group mode. Its handler only re-evaluates
        /// CmdSave.
        /// </summary>
        public ObservableCollection<RepairRequestViewModel> SelectedPossibleRepairRequests
        {
            get
            {
                if (_selectedPossibleRepairRequests == null)
                {
                    _selectedPossibleRepairRequests = new ObservableCollection<RepairRequestViewModel>();
                    _selectedPossibleRepairRequests.CollectionChanged += _selectedPossibleRepairRequests_CollectionChanged;
                }
                return _selectedPossibleRepairRequests;
            }
        }

        public ObservableCollection<RepairRequestViewModel> PossibleRepairRequests
        {
            get { return _possibleRepairRequests ?? (_possibleRepairRequests = new ObservableCollection<RepairRequestViewModel>()); }
        }

        /// <summary>
        /// Kept outside Model. The equality test compares both the value and its presence, so null
        /// and 0 count as different, and either change triggers a refresh.
        /// </summary>
        public long? RoomTypeId
        {
            get { return _roomTypeId; }
            set
            {
                if (_roomTypeId.GetValueOrDefault() == value.GetValueOrDefault() && _roomTypeId.HasValue == value.HasValue) return;
                _roomTypeId = value;
                UpdatePossibleRepairRequests();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Clamps to the property's current date, and pushes EndDate forward when it would fall
        /// before the start. Example: with current date the 5th and EndDate the 8th, setting the
        /// 3rd stores the 5th. Setting the 10th instead stores the 10th and moves EndDate to the
        /// 11th.
        /// </summary>
        public DateTime StartDate
        {
            get { return Model.StartDate; }
            set
            {
                if (Model.StartDate == value)
                    return;
                Model.StartDate = value;
                if (Model.StartDate < Context.CurrentProperty.CurrentDate)
                    Model.StartDate = Context.CurrentProperty.CurrentDate;
                // Goes through the EndDate setter, so that setter's own clamping, refresh and
                // notification also run.
                if (Model.StartDate > Model.EndDate)
                    EndDate = Model.StartDate.AddDays(1);
                UpdatePossibleRepairRequests();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Clamps to the property's current date, then moves itself past StartDate if needed.
        /// Example: with StartDate the 10th, setting the 8th first stores the 8th. The recursive
        /// call then stores the 11th and stops, because StartDate is now earlier. The outer call
        /// then refreshes and notifies again.
        /// </summary>
        public DateTime EndDate
        {
            get { return Model.EndDate; }
            set
            {
                if (Model.EndDate == value)
                    return;
                Model.EndDate = value;
                if (Model.EndDate < Context.CurrentProperty.CurrentDate)
                    Model.EndDate = Context.CurrentProperty.CurrentDate;
                if (Model.StartDate > Model.EndDate)
                {
                    EndDate = Model.StartDate.AddDays(1);
                }
                UpdatePossibleRepairRequests();
                OnPropertyChanged();
            }
        }

        public DateTime MinStartDate
        {
            get { return Context.CurrentProperty.CurrentDate; }
        }

        /// <summary>
        /// After writing the status, saves the request when UpdateRepairRequest's conditions hold,
        /// then refreshes the candidates.
        /// </summary>
        [AffectedByProperties("Status")]
        public EntityEnum<RepairRequestStatus> RepairRequestStatus
        {
            get { return EntityEnum<RepairRequestStatus>.Parse(Model.Status); }
            set
            {
                if (Model.Status == value)
                    return;
                Model.Status = value;
                UpdateRepairRequest();
                UpdatePossibleRepairRequests();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Raw status code, read by the command predicates, InitializeMainCommands and
        /// CanEditRepairRequest.
        /// </summary>
        public string Status
        {
            get { return Model.Status; }
        }

        [AffectedByProperties("Status")]
        public string StatusString
        {
            get
            {
                // Single throws unless exactly one dictionary entry has the code; a null or empty
                // code gives an empty string.
                if (!String.IsNullOrEmpty(Model.Status))
                    return
                        _context.Dictionaries.RepairRequestStatus.Single(rrs => rrs.Code == Model.Status)
                            .Name;
                return String.Empty;
            }
        }

        [AffectedByProperties("OutOfOrderType")]
        public string OutOfOrderTypeString
        {
            get
            {
                // Same lookup rule as StatusString. A null or empty code maps to the minor-repair
                // label, matching the null-code entry of AllOutOfOrderTypes.
                if (!String.IsNullOrEmpty(Model.OutOfOrderType))
                    return
                        _context.Dictionaries.OutOfOrderType.Single(rrs => rrs.Code == Model.OutOfOrderType)
                            .Name;
                return "Minor repair".Loc();
            }
        }

        /// <summary>
        /// Only the code is stored. Both a null value and the minor-repair entry store null. This
        /// setter refreshes the candidates but does not save.
        /// </summary>
        public OutOfOrderType OutOfOrderType
        {
            get { return AllOutOfOrderTypes.FirstOrDefault(x => x.Code == Model.OutOfOrderType); }
            set
            {
                if (Model.OutOfOrderType == value?.Code)
                    return;
                Model.OutOfOrderType = value?.Code;

                UpdatePossibleRepairRequests();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Unlike the RepairType setter, this leaves AfterCleaningTypeId unchanged. It does reset
        /// the out-of-order type to the new repair type's default.
        /// </summary>
        public long? RepairTypeId
        {
            get { return Model.RepairTypeId; }
            set
            {
                if (Model.RepairTypeId.GetValueOrDefault() == value.GetValueOrDefault() && Model.RepairTypeId.HasValue == value.HasValue) return;
                Model.RepairTypeId = value;
                // Goes through the OutOfOrderType setter, which refreshes the candidates itself
                // when the code changes, before this setter's own refresh.
                UpdateOutOfOrderType();
                UpdatePossibleRepairRequests();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Besides the id, copies the chosen repair type's AfterCleaningTypeId into the model.
        /// Picking a repair type therefore replaces any chosen after-cleaning type, with null when
        /// there is none.
        /// </summary>
        [AffectsProperty("AfterCleaningType")]
        public RepairTypeViewModel RepairType
        {
            get { return Dictionaries.RepairType.Get(Model.RepairTypeId); }
            set
            {
                if (Model.RepairTypeId != value?.Id)
                {
                    Model.RepairTypeId = value?.Model.Id;
                    Model.AfterCleaningTypeId = Dictionaries.RepairType.Get(value?.Model.Id)?.AfterCleaningTypeId;
                    UpdateOutOfOrderType();
                    UpdatePossibleRepairRequests();
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Null is stored as 0, so setting null when the id is already 0 does nothing.
        /// </summary>
        public long? RoomId
        {
            get { return Model.RoomId; }
            set
            {
                if (Model.RoomId == value.GetValueOrDefault()) return;
                Model.RoomId = value.GetValueOrDefault();
                UpdatePossibleRepairRequests();
                OnPropertyChanged();
            }
        }

        public RoomTypeViewModel RoomType
        {
            get
            {
                // Derived from the selected room's type.
                return Dictionaries.RoomType.Get(Room.RoomTypeId);
            }
        }

        public RoomViewModel Room
        {
            get { return Dictionaries.Room.Get(Model.RoomId); }
            set
            {
                // A null value always passes this check and stores 0.
                if (value == null || Model.RoomId != value.Id)
                {
                    Model.RoomId = value?.Model.Id ?? 0;
                    UpdatePossibleRepairRequests();
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The equality test includes presence, so going between null and 0 counts as a change.
        /// Saves a persisted request when autosave is on, then refreshes the candidates.
        /// </summary>
        public long? AssignedUserId
        {
            get { return Model.AssignedUserId; }
            set
            {
                if (Model.AssignedUserId.GetValueOrDefault() == value.GetValueOrDefault() && Model.AssignedUserId.HasValue == value.HasValue) return;

                Model.AssignedUserId = value;
                UpdateRepairRequest();
                UpdatePossibleRepairRequests();
                OnPropertyChanged();
            }
        }

        public long? CoAssignedUserId
        {
            get { return Model.CoAssignedUserId; }
            set
            {
                if (Model.CoAssignedUserId.GetValueOrDefault() == value.GetValueOrDefault() && Model.CoAssignedUserId.HasValue == value.HasValue) return;

                Model.CoAssignedUserId = value;
                UpdateRepairRequest();
                UpdatePossibleRepairRequests();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Object-level counterpart of AssignedUserId, with the same save and refresh.
        /// </summary>
        public UserViewModel AssignedUser
        {
            get { return Dictionaries.User.Get(Model.AssignedUserId); }
            set
            {
                if (Model.AssignedUserId != value?.Id)
                {
                    Model.AssignedUserId = value?.Model.Id;

                    UpdateRepairRequest();
                    UpdatePossibleRepairRequests();
                    OnPropertyChanged();
                }
            }
        }

        public UserViewModel CoAssignedUser
        {
            get { return Dictionaries.User.Get(Model.CoAssignedUserId); }
            set
            {
                if (Model.CoAssignedUserId != value?.Id)
                {
                    Model.CoAssignedUserId = value?.Model.Id;
                    UpdateRepairRequest();
                    UpdatePossibleRepairRequests();
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Plain field; no save and no refresh.
        /// </summary>
        public DateTime CreatedDate
        {
            get { return Model.CreatedDate; }
            set
            {
                if (Model.CreatedDate == value) return;
                Model.CreatedDate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same backing field as CompleteFactDateTime below, with the same side effects.
        /// </summary>
        public DateTime? CompleteFactDate
        {
            get { return Model.CompleteFactDateTime; }
            set
            {
                if (Model.CompleteFactDateTime == value)
                    return;
                Model.CompleteFactDateTime = value;
                UpdateRepairRequest();
                UpdatePossibleRepairRequests();
                OnPropertyChanged();
            }
        }

        public DateTime? CompleteDate
        {
            get { return Model.CompleteDate; }
            set
            {
                if (Model.CompleteDate == value)
                    return;
                Model.CompleteDate = value;
                UpdateRepairRequest();
                UpdatePossibleRepairRequests();
                OnPropertyChanged();
            }
        }

        public DateTime? CompleteFactDateTime
        {
            get { return Model.CompleteFactDateTime; }
            set
            {
                if (Model.CompleteFactDateTime == value)
                    return;
                Model.CompleteFactDateTime = value;
                UpdateRepairRequest();
                UpdatePossibleRepairRequests();
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Plain field; no save and no refresh.
        /// </summary>
        public long? CreatedUserId
        {
            get { return Model.CreatedUserId; }
            set
            {
                if (Model.CreatedUserId.GetValueOrDefault() == value.GetValueOrDefault() && Model.CreatedUserId.HasValue == value.HasValue)
                    return;
                Model.CreatedUserId = value;
                OnPropertyChanged();
            }
        }

        public UserViewModel CreatedUser
        {
            get { return Dictionaries.User.Get(Model.CreatedUserId); }
            set
            {
                if (Model.CreatedUserId != value?.Id)
                {
                    Model.CreatedUserId = value?.Model.Id;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Refreshes the candidates but does not autosave.
        /// </summary>
        public string Notes
        {
            get { return Model.Notes; }
            set
            {
                if (Model.Notes == value) return;
                Model.Notes = value;
                UpdatePossibleRepairRequests();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Saves a persisted request only after notifying. The AfterCleaningTypeId setter below
        /// writes the same field with neither refresh nor save.
        /// </summary>
        public CleaningTypeViewModel AfterCleaningType
        {
            get { return Dictionaries.CleaningType.Get(Model.AfterCleaningTypeId); }
            set
            {
                if (Model.AfterCleaningTypeId != value?.Id)
                {
                    Model.AfterCleaningTypeId = value?.Model.Id;
                    UpdatePossibleRepairRequests();
                    OnPropertyChanged();
                    UpdateRepairRequest();

                }
            }
        }

        public IEnumerable<CleaningTypeViewModel> CleaningTypes
        {
            // Only active cleaning types are offered.
            get { return Dictionaries.CleaningType.GetAllActive(); }
        }

        public long? AfterCleaningTypeId
        {
            get { return Model.AfterCleaningTypeId; }
            set
            {
                if (Model.AfterCleaningTypeId.GetValueOrDefault() == value.GetValueOrDefault() && Model.AfterCleaningTypeId.HasValue == value.HasValue)
                    return;
                Model.AfterCleaningTypeId = value;
                OnPropertyChanged();
            }
        }

        public override string DisplayName
        {
            // An Id above zero means the request is saved; the localized format inserts that id
            // into the title.
            get { return Id > 0 ? String.Format("OOO request #{0}".Loc(), Id) : "New OOO request".Loc(); }
        }

        /// <summary>
        /// New or missing models get only the base commands. A saved request gets Close when
        /// Opened, Reopen when Closed, and neither for any other status.
        /// </summary>
        protected override void InitializeMainCommands(ObservableCollection<ICommand> commands)
        {
            base.InitializeMainCommands(commands);
            if (Model != null && !Model.IsNew)
            {
                if (Model.Status == global::Torvitro.HMS.Entities.RepairRequestStatus.Opened)
                    commands.Add(CmdCloseRepairRequest);
                if (Model.Status == global::Torvitro.HMS.Entities.RepairRequestStatus.Closed)
                    commands.Add(CmdReopenRepairRequest);
            }
        }

        /// <summary>
        /// Disables the out-of-order type for a request that started before the property's current
        /// date. Only the constructor calls this.
        /// </summary>
        private void CheckOutOfOrderIsEnabled()
        {
            if (StartDate < Context.CurrentProperty.CurrentDate)
                IsOutOfOrderTypeEnabled = false;
            else
                IsOutOfOrderTypeEnabled = true;
        }

        /// <summary>
        /// Editing is allowed only while the request is Opened.
        /// </summary>
        [AffectedByProperties("Status")]
        public bool CanEditRepairRequest
        {
            get { return Status == global::Torvitro.HMS.Entities.RepairRequestStatus.Opened; }
        }

        /// <summary>
        /// Asks the service to complete just this request for the current property, with null as
        /// the third argument. On success, CompleteRepairRequest handles the returned list;
        /// failures go to the context's exception handler.
        /// </summary>
        private void CloseRepairRequestExecute()
        {
            TaskManager.Execute(new Operation<List<RepairRequest>>("Close OOO request".Loc(), _propertyServiceAsync.CompleteRepairRequestsAsync(new[] { Model.Id }, Context.CurrentProperty.Id, null)), CompleteRepairRequest, ex => Context.ExceptionHandler(ex));
        }

        private void ReopenRepairRequestExecute()
        {
            TaskManager.Execute(new Operation<List<RepairRequest>>("Reopen repair".Loc(), _propertyServiceAsync.ReopenRepairRequestsAsync(new[] { Model.Id }, Context.CurrentProperty.Id)), CompleteReopenRepairRequest, ex => Context.ExceptionHandler(ex));
        }

        /// <summary>
        /// Adopts the first returned request as the model and closes the card; First throws if the
        /// list is empty.
        /// </summary>
        private void CompleteRepairRequest(List<RepairRequest> obj)
        {
            Context.NotificationsManager.Show(NotificationLevel.Success, "The request is closed".Loc(), "OOO request is closed successfully".Loc());
            UpdateModel(obj.First());
            Close(true);
        }

        /// <summary>
        /// Mirrors CompleteRepairRequest for the reopen path.
        /// </summary>
        private void CompleteReopenRepairRequest(List<RepairRequest> obj)
        {
            Context.NotificationsManager.Show(NotificationLevel.Success, "The request is reopened".Loc(), "Repair request is reopened successfully".Loc());
            UpdateModel(obj.First());
            Close(true);
        }

        /// <summary>
        /// Fetches the request with the current Id from the property service.
        /// </summary>
        protected override Operation<RepairRequest> GetLoadOperation()
        {
            return new Operation<RepairRequest>(
                "Load OOO request".Loc(),
                _propertyServiceAsync.GetRepairRequestByIdAsync(Id),
                true);
        }

        private void _selectedLocations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdatePossibleRepairRequests();
        }

        private void SelectedRoomTypeRoomsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdatePossibleRepairRequests();
        }

        /// <summary>
        /// Only re-evaluates Save, because ticking candidates does not change what the server
        /// should generate.
        /// </summary>
        private void _selectedPossibleRepairRequests_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CmdSave.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Central refresh, called by most setters and by the selection handlers. It does nothing
        /// unless this is a new request in group mode. Otherwise it sends the current Model as a
        /// template, with the selected room ids, room type ids and location ids. The service
        /// replies with generated requests, handled by OnUpdateComplete or OnUpdateError. Each call
        /// starts a separate operation, so a burst of edits issues several.
        /// </summary>
        public void UpdatePossibleRepairRequests()
        {
            // Room nodes give room ids and room-type nodes give room type ids, so picking a whole
            // type sends its type id rather than the ids of its rooms.
            var roomIds1 = SelectedRoomTypeRooms.OfType<TreeNodeDecoratorViewModel<RoomViewModel>>().Select(rd => rd.ViewModel.Id).ToList();
            var roomIds2 = SelectedRoomTypeRooms.OfType<TreeNodeDecoratorViewModel<RoomTypeViewModel>>().Select(rtd => rtd.ViewModel.Id).ToList();
            var locationIds = SelectedLocations.Select(l => l.Id).ToList();

            if (!_singleCreationMode && IsNew)
                _context.TaskManager.Execute(new Operation<List<RepairRequest>>("Updating OOO requests".Loc(), _propertyServiceAsync.CreateGroupRepairRequestAsync(Model, _context.SecurityContext.CurrentPropertyId, roomIds1, roomIds2, locationIds)),
                    OnUpdateComplete,
                    OnUpdateError);
        }

        /// <summary>
        /// For a validation fault, copies each returned entity onto every candidate whose Model
        /// equals it and returns true; any other exception returns false.
        /// </summary>
        private bool OnUpdateError(Exception arg)
        {
            var ex = arg as FaultException<ValidationFault<RepairRequest>>;
            if (ex != null)
            {
                foreach (var repairRequest in ex.Detail.Entities)
                    foreach (var prr in PossibleRepairRequests.Where(prr => prr.Model.Equals(repairRequest)))
                        prr.UpdateModel(repairRequest);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the candidates while keeping the ticks: a new candidate is ticked when a
        /// previously ticked one had the same RoomId. Example: with rooms 11 and 12 ticked and a
        /// reply for 11, 12 and 13, rooms 11 and 12 come back ticked. A null reply leaves both
        /// lists empty.
        /// </summary>
        private void OnUpdateComplete(List<RepairRequest> repairRequests)
        {
            // Captured before the Clear calls below, which would otherwise lose the previous
            // selection.
            var oldSelectedRoomIds = SelectedPossibleRepairRequests.Select(x => x.RoomId).ToList();

            PossibleRepairRequests.Clear();
            SelectedPossibleRepairRequests.Clear();
            if (repairRequests != null)
            {
                foreach (var request in repairRequests)
                {
                    // Children use the short constructor, so they are in single mode with autosave
                    // off.
                    var repairRequestViewModel = new RepairRequestViewModel(_propertyNavigationViewModel, request, _propertyServiceAsync, InfrastructureService, _context, _clientContext);
                    PossibleRepairRequests.Add(repairRequestViewModel);
                    if (oldSelectedRoomIds.Contains(request.RoomId))
                        SelectedPossibleRepairRequests.Add(repairRequestViewModel);
                }
            }
        }

        private void UpdateOutOfOrderType()
        {
            // Picks the entry whose code equals the repair type's default. With no repair type,
            // the code is null and the minor-repair entry matches. An unmatched default yields
            // null, which the setter stores as a null code.
            OutOfOrderType = AllOutOfOrderTypes.FirstOrDefault(x => x.Code == RepairType?.DefaultOutOfOrderType);
        }

        private void UpdateRepairRequest()
        {
            // Saves immediately only for a persisted request with autosave on, keeping the card
            // open and passing no callback.
            if (!IsNew && SaveOnPropertyChanged)
                SaveModel(true, null);
        }

        protected override bool CmdSaveCanExecute()
        {
            // Group mode needs at least one ticked candidate and a repair type; single mode adds
            // no condition here.
            if (!_singleCreationMode)
            {
                if (!SelectedPossibleRepairRequests.Any())
                    return false;

                if (!RepairTypeId.HasValue)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Single mode saves Model alone; group mode saves the ticked candidates' models in one
        /// call. The keep-open flag is stored in KeepCardOpenOnSave first, because the success
        /// callback runs later and reads it there. Each operation factory passes the confirmations
        /// it receives to the service, and successCallback runs only after OnSaveComplete.
        /// </summary>
        public override void SaveModel(bool keepCardOpen, Action successCallback)
        {
            KeepCardOpenOnSave = keepCardOpen;
            if (_singleCreationMode)
            {
                ExecuteConfirmableOperation<List<RepairRequest>>(
                    confirmations => new Operation<List<RepairRequest>>(
                        "RepairRequestViewModel_SaveModel_СохранениеЗаявкиНаРемонт".Loc(),
                        _propertyServiceAsync.SaveRepairRequestAsync(new List<RepairRequest> { Model }, confirmations)),
                    m =>
                    {
                        OnSaveComplete(m, KeepCardOpenOnSave);
                        successCallback?.Invoke();
                    },
                    OnSaveError);
            }
            else if (SelectedPossibleRepairRequests != null)
            {
                // Snapshot taken now, so ticks changed while the save is running are not included.
                var newRepairRequestModels = SelectedPossibleRepairRequests.Select(rr => rr.Model).ToList();

                ExecuteConfirmableOperation<List<RepairRequest>>(
                    confirmations => new Operation<List<RepairRequest>>(
                        "RepairRequestViewModel_SaveModel_СохранениеЗаявокНаРемонт".Loc(),
                        _propertyServiceAsync.SaveRepairRequestAsync(newRepairRequestModels, confirmations)),
                    m =>
                    {
                        OnSaveComplete(m, KeepCardOpenOnSave);
                        successCallback?.Invoke();
                    },
                    OnSaveError);
            }
        }

        /// <summary>
        /// Validation faults write the returned entities back: in single mode the first one onto
        /// this card, in group mode onto each matching candidate. Returns true for those and false
        /// for any other exception.
        /// </summary>
        private bool OnSaveError(Exception arg)
        {
            var ex = arg as FaultException<ValidationFault<RepairRequest>>;
            if (ex != null)
            {
                if (_singleCreationMode)
                    UpdateModel(ex.Detail.Entities.First());
                else
                    foreach (var repairRequest in ex.Detail.Entities)
                        foreach (var prr in PossibleRepairRequests.Where(prr => prr.Model.Equals(repairRequest)))
                            prr.UpdateModel(repairRequest);
                return true;
            }
            return false;
        }

        private void OnSaveComplete(IEnumerable<RepairRequest> objects, bool keepCardOpenOnSave)
        {
            // Title and message are chosen while IsNew still describes the request as it was
            // before UpdateModel replaces it.
            var notificationTitle = IsNew ? _singleCreationMode ? "RepairRequestViewModel_OnSaveComplete_CозданиеЗаявкиНаРемонт".Loc() : "RepairRequestViewModel_OnSaveComplete_СозданиеЗаявокНаРемонт".Loc() : "Change OOO request".Loc();
            var notificationMessage = IsNew ? _singleCreationMode ? "OOO request is created".Loc() : "OOO requests are created successfully".Loc() : "OOO request is changed".Loc();
            HasChanges = false;
            _context.NotificationsManager.Show(NotificationLevel.Success, notificationTitle, notificationMessage);
            if (_singleCreationMode)
            {
                UpdateModel(objects.First());
                if (!keepCardOpenOnSave)
                    Close(true);
            }
            else
            {
                // Group mode removes the saved candidates and clears the ticks. The card stays
                // open for the remaining candidates, whatever keepCardOpenOnSave says.
                foreach (var modelToRemove in SelectedPossibleRepairRequests.ToList())
                    PossibleRepairRequests.Remove(modelToRemove);
                SelectedPossibleRepairRequests.Clear();
            }
        }

        protected override string GetCmdSaveTitle()
        {
            // A new request shows Create; a saved one shows the usual save title.
            return !IsNew ? "CmdSave".Loc() : "Create".Loc();
        }

        public TagsViewModel Tags
        {
            // Built once from the dictionaries, the Model present at first read, and the security
            // context.
            get { return _tags ?? (_tags = new TagsViewModel(Dictionaries, Model, Context.SecurityContext)); }
        }

        public bool CanChangeStartDate
        {
            // True when the start is on or after the property's current date, or when no
            // out-of-order type is set, which is the minor-repair case.
            get { return StartDate >= Context.CurrentProperty.CurrentDate || String.IsNullOrEmpty(Model.OutOfOrderType); }
        }

        /// <summary>
        /// Loaded on first read; assigning a new array replaces it and notifies.
        /// </summary>
        [UiAspect]
        public RepairAssigneeViewModel[] Assignees
        {
            get
            {
                if (_assignees == null)
                    ReloadAssignees();
                return _assignees;
            }
            set
            {
                _assignees = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Lists every repairman with the task count the service reports, or 0 when the service has
        /// no entry for that user. Sorted by fewest tasks, then by name, so two users with 0 tasks
        /// come before one with 3 and are ordered by name. Writes the field directly, so no change
        /// notification is raised.
        /// </summary>
        private void ReloadAssignees()
        {
            var assignees = _propertyServiceAsync.GetRepairRequestsAssignees(Context.CurrentProperty.Id);
            _assignees = Dictionaries.Repairmen.OfType<UserViewModel>().Select(r => new RepairAssigneeViewModel(r, assignees.FirstOrDefault(a => a.UserId == r.Id)?.TasksCount ?? 0)).OrderBy(r => r.AssignedTasks).ThenBy(r => r.User.LastNameWithInitials).ToArray();
        }

        /// <summary>
        /// Setting goes through AssignedUser and inherits its save and refresh.
        /// </summary>
        public RepairAssigneeViewModel Assignee
        {
            get { return _assignees?.FirstOrDefault(a => Equals(a.User, AssignedUser)); }
            set
            {
                if (AssignedUser == value?.User)
                    return;
                AssignedUser = value?.User;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Setting goes through CoAssignedUser and inherits its save and refresh.
        /// </summary>
        public RepairAssigneeViewModel CoAssignee
        {
            get { return _assignees?.FirstOrDefault(a => Equals(a.User, CoAssignedUser)); }
            set
            {
                if (CoAssignedUser == value?.User)
                    return;
                CoAssignedUser = value?.User;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Written only through IsOutOfOrderTypeEnabled, which CheckOutOfOrderIsEnabled sets during
        /// construction.
        /// </summary>
        private bool _isOutOfOrderTypeEnabled;
        [UiAspect]
        public bool IsOutOfOrderTypeEnabled
        {
            get { return _isOutOfOrderTypeEnabled; }
            set
            {
                _isOutOfOrderTypeEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Notifies before saving a persisted request; there is no candidate refresh.
        /// </summary>
        public RepairRequestPriority Priority
        {
            get { return Model.Priority; }
            set
            {
                if (Model.Priority == value)
                    return;
                Model.Priority = value;
                OnPropertyChanged();
                UpdateRepairRequest();
            }
        }
    }
}
