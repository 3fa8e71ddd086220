/*
 * Edits a repair-request search filter held as this view model's Model. Each scalar property reads
 * and writes the matching model field and raises a change notification only when the value
 * actually differs. The selections of repair types, of rooms and room types, and of locations are
 * kept as collections whose callbacks or backing lists keep the model's id lists in step. The
 * constructor must create the room, room-type and location id lists, because the add and remove
 * callbacks use them without null checks. ResetFilter puts every criterion back to its default:
 * the current property and the Opened status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.RepairRequests;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.PropertyModule.RepairRequests
{
    public sealed class RepairRequestFilterViewModel : ContextAwareViewModel<RepairRequestFilter>, ISearchFilterViewModel
    {
        /// <summary>
        /// Only read back through the ClientContext property; nothing else in this class uses it.
        /// </summary>
        private readonly IClientContext _clientContext;

        public RepairRequestFilterViewModel(IClientContext clientContext, ViewModelContext context)
            : base(context)
        {
            // RepairTypeIds is not created here; SelectedRepairTypes creates it on first access if
            // it is still null.
            var repairFilter = new RepairRequestFilter()
            {
                LocationIds = new List<long>(),
                RoomIds = new List<long>(),
                RoomTypeIds = new List<long>()
            };
            _clientContext = clientContext;
            UpdateModel(repairFilter);
        }

        public IClientContext ClientContext
        {
            get
            {
                return _clientContext;
            }
        }

        public DateTime? StartRepairOnDateFrom
        {
            get { return Model.StartRepairOnDateFrom; }
            set
            {
                // The equality guard keeps repeated writes of the same value, including null over
                // null, from raising notifications.
                if (Model.StartRepairOnDateFrom == value)
                    return;
                Model.StartRepairOnDateFrom = value;
                OnPropertyChanged(nameof(StartRepairOnDateFrom));
            }
        }

        public DateTime? StartRepairOnDateTo
        {
            get { return Model.StartRepairOnDateTo; }
            set
            {
                if (Model.StartRepairOnDateTo == value)
                    return;
                Model.StartRepairOnDateTo = value;
                OnPropertyChanged(nameof(StartRepairOnDateTo));
            }
        }

        public DateTime? HasRepairOnDateFrom
        {
            get { return Model.HasRepairOnDateFrom; }
            set
            {
                if (Model.HasRepairOnDateFrom == value)
                    return;
                Model.HasRepairOnDateFrom = value;
                OnPropertyChanged(nameof(HasRepairOnDateFrom));
            }
        }

        public DateTime? HasRepairOnDateTo
        {
            get { return Model.HasRepairOnDateTo; }
            set
            {
                if (Model.HasRepairOnDateTo == value)
                    return;
                Model.HasRepairOnDateTo = value;
                OnPropertyChanged(nameof(HasRepairOnDateTo));
            }
        }

        public DateTime? FinishRepairOnDateFrom
        {
            get { return Model.FinishRepairOnDateFrom; }
            set
            {
                if (Model.FinishRepairOnDateFrom == value)
                    return;
                Model.FinishRepairOnDateFrom = value;
                OnPropertyChanged(nameof(FinishRepairOnDateFrom));
            }
        }

        public DateTime? FinishRepairOnDateTo
        {
            get { return Model.FinishRepairOnDateTo; }
            set
            {
                if (Model.FinishRepairOnDateTo == value)
                    return;
                Model.FinishRepairOnDateTo = value;
                OnPropertyChanged(nameof(FinishRepairOnDateTo));
            }
        }
        public long? PropertyId
        {
            get { return Model.PropertyId; }
            set
            {
                if (Model.PropertyId == value)
                    return;
                Model.PropertyId = value;
                OnPropertyChanged(nameof(PropertyId));
            }
        }

        /// <summary>
        /// This property and Status both read and write Model.Status, but each setter raises a
        /// change notification only under its own name.
        /// </summary>
        public EntityEnum<RepairRequestStatus> RepairRequestStatus
        {
            get { return EntityEnum<RepairRequestStatus>.Parse(Model.Status); }      
            set
            {
                // The explicit string conversion of the enum wrapper is what gets stored and
                // compared, so the model keeps the status as text.
                if (Model.Status == (string)value)
                    return;
                Model.Status = (string)value;
                OnPropertyChanged(nameof(RepairRequestStatus));
            }
        }

        public string Status
        {
            get { return Model.Status; }
            set
            {
                if (Model.Status == value)
                    return;
                Model.Status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        public long? AssignedUserId
        {
            get { return Model.AssignedUserId; }
            set
            {
                if (Model.AssignedUserId == value)
                    return;
                Model.AssignedUserId = value;
                OnPropertyChanged(nameof(AssignedUserId));
            }
        }

        public long? NonAssignedUser
        {
            get { return null; }
        }

        /// <summary>
        /// The getter looks the user up in the user dictionary by the stored id on every read. The
        /// setter always writes and notifies for null, even when the id is already null. For a
        /// user, it writes only when the ids differ: with AssignedUserId 5, assigning the user
        /// whose Id is 5 does nothing. It raises AssignedUser but not AssignedUserId.
        /// </summary>
        public UserViewModel AssignedUser
        {
            get
            {
                return Dictionaries.User.Get(Model.AssignedUserId);
            }
            set
            {
                if (value == null || Model.AssignedUserId != value.Id)
                {
                    Model.AssignedUserId = value != null ? value.Model.Id : (long?)null;
                    OnPropertyChanged(nameof(AssignedUser));
                }
            }
        }

        private IdCollection<long, RepairTypeViewModel> _selectedRepairTypes;
        /// <summary>
        /// Built lazily on first read and then reused. It pairs the repair-type dictionary with
        /// Model.RepairTypeIds, using an id selector and a lookup from id back to a dictionary
        /// entry.
        /// </summary>
        public IdCollection<long, RepairTypeViewModel> SelectedRepairTypes
        {
            get
            {
                if (_selectedRepairTypes == null)
                {
                    if (Model.RepairTypeIds == null)
                        Model.RepairTypeIds = new List<long>();
                    _selectedRepairTypes = new IdCollection<long, RepairTypeViewModel>(Dictionaries.RepairType, Model.RepairTypeIds,
                        a => a.Id, id => Dictionaries.RepairType.FirstOrDefault(et => et.Id.Equals(id)));
                }
                return _selectedRepairTypes;
            }
        }

        private ObservableCollectionEx<ITreeNode> _selectedRoomTypeRooms;
        public ObservableCollectionEx<ITreeNode> SelectedRoomTypeRooms
        {
            get
            {
                if (_selectedRoomTypeRooms == null)
                {
                    // Adding or removing tree nodes runs the callbacks below, which keep
                    // Model.RoomIds and Model.RoomTypeIds in step with the selection.
                    _selectedRoomTypeRooms = new ObservableCollectionEx<ITreeNode>(TreeNodeAddAction, TreeNodeRemoveAction);
                    _selectedRoomTypeRooms.FinishInitialization();
                }
                return _selectedRoomTypeRooms;
            }
        }

        /// <summary>
        /// A node can be a room decorator or a room-type decorator, and the room case is tried
        /// first. Nodes of any other type leave the model unchanged.
        /// </summary>
        void TreeNodeRemoveAction(ITreeNode obj)
        {
            var roomObj = obj as TreeNodeDecoratorViewModel<RoomViewModel>;
            if (roomObj != null)
            {
                if (Model.RoomIds.Contains(roomObj.ViewModel.Id))
                    Model.RoomIds.Remove(roomObj.ViewModel.Id);
            }
            else
            {
                var roomTypeObj = obj as TreeNodeDecoratorViewModel<RoomTypeViewModel>;
                if (roomTypeObj != null)
                {
                    if (Model.RoomTypeIds.Contains(roomTypeObj.ViewModel.Id))
                        Model.RoomTypeIds.Remove(roomTypeObj.ViewModel.Id);
                }
            }
        }

        /// <summary>
        /// Ids are added only when absent, so the lists stay free of duplicates: adding the room
        /// node whose ViewModel.Id is 12 twice leaves RoomIds as [12].
        /// </summary>
        void TreeNodeAddAction(ITreeNode obj)
        {
            var roomObj = obj as TreeNodeDecoratorViewModel<RoomViewModel>;
            if (roomObj != null)
            {
                if (!Model.RoomIds.Contains(roomObj.ViewModel.Id))
                    Model.RoomIds.Add(roomObj.ViewModel.Id);
            }
            else
            {
                var roomTypeObj = obj as TreeNodeDecoratorViewModel<RoomTypeViewModel>;
                if (roomTypeObj != null)
                {
                    if (!Model.RoomTypeIds.Contains(roomTypeObj.ViewModel.Id))
                        Model.RoomTypeIds.Add(roomTypeObj.ViewModel.Id);
                }
            }
        }

        private ObservableCollectionEx<LocationViewModel> _selectedLocations;
        /// <summary>
        /// Works like SelectedRoomTypeRooms, but its callbacks keep Model.LocationIds in step with
        /// the selected locations.
        /// </summary>
        public ObservableCollectionEx<LocationViewModel> SelectedLocations
        {
            get
            {
                if (_selectedLocations == null)
                {
                    _selectedLocations = new ObservableCollectionEx<LocationViewModel>(LocationAddAction, LocationRemoveAction);
                    _selectedLocations.FinishInitialization();
                }
                return _selectedLocations;
            }
        }

        void LocationRemoveAction(LocationViewModel obj)
        {
            if (Model.LocationIds.Contains(obj.Id))
                Model.LocationIds.Remove(obj.Id);
        }

        /// <summary>
        /// The Contains check keeps a location id from appearing twice in the filter.
        /// </summary>
        void LocationAddAction(LocationViewModel obj)
        {
            if (!Model.LocationIds.Contains(obj.Id))
                Model.LocationIds.Add(obj.Id);
        }


        /// <summary>
        /// Scalar criteria are reset through their property setters, so bound controls get change
        /// notifications. Selections are cleared through their collection objects rather than by
        /// editing Model's id lists directly.
        /// </summary>
        public void ResetFilter()
        {
            StartRepairOnDateFrom = null;
            StartRepairOnDateTo = null;
            HasRepairOnDateFrom = null;
            HasRepairOnDateTo = null;
            FinishRepairOnDateFrom = null;
            FinishRepairOnDateTo = null;
            SelectedRepairTypes.SelectedViewModels.Clear();
            // The property criterion goes back to the current property from the security context
            // instead of being cleared.
            PropertyId = Context.SecurityContext.CurrentPropertyId;
            AssignedUserId = null;
            // Because the setter always handles null, this still raises an AssignedUser
            // notification after AssignedUserId was already set to null.
            AssignedUser = null;
            SelectedRoomTypeRooms.RemoveAll();
            SelectedLocations.RemoveAll();
            // The status criterion goes back to Opened rather than being left empty.
            RepairRequestStatus = Entities.RepairRequestStatus.Opened;
        }
    }
}
