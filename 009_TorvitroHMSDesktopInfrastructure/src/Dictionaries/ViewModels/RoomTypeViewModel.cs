/*
 * Wraps a RoomType entity for editing. Its scalar properties read and write the model directly and
 * raise change notifications. Related cleaning types, class and category are looked up by id
 * through Dictionaries. The child lists (equipment, child room types, available cleanings,
 * seatings) are built on first read, and each getter first makes sure the model's backing list
 * exists so the wrapper edits that same list. Setting any of the three cleaning properties
 * re-marks which available cleanings are preset, and building AvailableCleanings does the same
 * once.
 */
using System.Collections.Generic;
using System.Linq;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using RoomTypeClassEntity = Torvitro.HMS.Entities.Dictionaries.RoomTypeClass;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
	public class RoomTypeViewModel : PropertySpecificDictionaryViewModel<RoomType>
	{
		private NestedObservableCollection<RoomTypeAvailableCleaning, RoomTypeAvailableCleaningViewModel> _availableCleanings;
		protected NestedObservableCollection<RoomType, RoomTypeViewModel> _childRoomTypes;
		private ManyToManyNestedCollection<RoomTypeEquipment, RoomTypeEquipmentViewModel, ServiceItemViewModel> _roomTypeEquipments;
		private NestedObservableCollection<RoomTypeSeating, RoomTypeSeatingViewModel> _seatings;

		public CleaningTypeViewModel ArrivalCleaning
		{
			get { return Dictionaries.CleaningType.Get(Model.ArrivalCleaningId); }
			set
			{
				// The comparison goes through the getter, so it compares the looked-up view model
				// rather than raw ids.
				if (ArrivalCleaning == value)
					return;
				// Assigning null clears the foreign key to null.
				Model.ArrivalCleaningId = value?.Model.Id;
				OnPropertyChanged(nameof(ArrivalCleaning));
				// Preset marks depend on this cleaning, so they are recomputed. The first such
				// call also builds AvailableCleanings through its getter.
				UpdateAvailableCleanings();
			}
		}

		public CleaningTypeViewModel JointCleaning
		{
			get { return Dictionaries.CleaningType.Get(Model.JointCleaningId); }
			set
			{
				if (JointCleaning == value)
					return;
				Model.JointCleaningId = value?.Model.Id;
				OnPropertyChanged(nameof(JointCleaning));
				UpdateAvailableCleanings();
			}
		}

		public CleaningTypeViewModel DepartureCleaning
		{
			get { return Dictionaries.CleaningType.Get(Model.DepartureCleaningId); }
			set
			{
				if (DepartureCleaning == value)
					return;
				Model.DepartureCleaningId = value?.Model.Id;
				OnPropertyChanged(nameof(DepartureCleaning));
				UpdateAvailableCleanings();
			}
		}

		public long RoomTypeClassId
		{
			get { return Model.RoomTypeClassId; }
			set
			{
				if (Model.RoomTypeClassId != value)
				{
					Model.RoomTypeClassId = value;
					OnPropertyChanged(nameof(RoomTypeClassId));
					// RoomTypeClass is derived from this id, so it is notified as well; IsHouseUse
					// is declared as affected by RoomTypeClass.
					OnPropertyChanged(nameof(RoomTypeClass));
				}
			}
		}

		public RoomTypeClassViewModel RoomTypeClass
		{
			get { return Dictionaries.RoomTypeClass.Get(Model.RoomTypeClassId); }
			set
			{
				// A null value always passes this check, even when the id is already 0. A non-null
				// value with the current Id is ignored.
				if (value == null || Model.RoomTypeClassId != value.Id)
				{
					// The id is a non-nullable long, so null is stored as 0.
					Model.RoomTypeClassId = value?.Model.Id ?? 0;
					OnPropertyChanged(nameof(RoomTypeClass));
				}
			}
		}

		[AffectedByProperties("RoomTypeClass")]
		public bool IsHouseUse => Dictionaries.RoomTypeClass.Get(RoomTypeClassId)?.SystemCode == RoomTypeClassEntity.SysHouse;

		public bool IsLodging => RoomTypeClass?.SystemCode == RoomTypeClassEntity.SysLodging;

		/// <summary>
		/// A structure that is neither Composite nor Component makes both IsComposite and
		/// IsComponent false.
		/// </summary>
		public bool IsComposite => Structure == RoomTypeStructure.Composite;

		public bool IsComponent => Structure == RoomTypeStructure.Component;

		public bool CanHaveRepairRequest
		{
			get { return Model.CanHaveRepairRequest; }
			set
			{
				if (Model.CanHaveRepairRequest == value)
					return;
				Model.CanHaveRepairRequest = value;
				OnPropertyChanged(nameof(CanHaveRepairRequest));
			}
		}

		public string Comment
		{
			get { return Model.Comment; }
			set
			{
				if (Model.Comment == value)
					return;
				Model.Comment = value;
				OnPropertyChanged(nameof(Comment));
			}
		}

		public int MaxGuestCount
		{
			get { return Model.MaxGuestCount; }
			set
			{
				if (Model.MaxGuestCount == value)
					return;
				Model.MaxGuestCount = value;
				OnPropertyChanged(nameof(MaxGuestCount));
			}
		}

		public int StandardGuestCount
		{
			get { return Model.StandardGuestCount; }
			set
			{
				if (Model.StandardGuestCount == value)
					return;
				Model.StandardGuestCount = value;
				OnPropertyChanged(nameof(StandardGuestCount));
			}
		}

		public bool HasCleaningSchedule
		{
			get { return Model.HasCleaningSchedule; }
			set
			{
				if (Model.HasCleaningSchedule == value)
					return;
				Model.HasCleaningSchedule = value;
				OnPropertyChanged(nameof(HasCleaningSchedule));
			}
		}

		public long RoomTypeCategoryId
		{
			get { return Model.RoomTypeCategoryId; }
			set
			{
				if (Model.RoomTypeCategoryId == value)
					return;
				Model.RoomTypeCategoryId = value;
				OnPropertyChanged(nameof(RoomTypeCategoryId));
				OnPropertyChanged(nameof(RoomTypeCategory));
			}
		}

		public RoomTypeCategoryViewModel RoomTypeCategory
		{
			get { return Dictionaries.RoomTypeCategory.Get(Model.RoomTypeCategoryId); }
			set
			{
				if (RoomTypeCategory == value)
					return;
				// As with RoomTypeClass, null is stored as 0 because the category id is
				// non-nullable.
				Model.RoomTypeCategoryId = value?.Model.Id ?? 0;
				OnPropertyChanged(nameof(RoomTypeCategory));
			}
		}

		/// <summary>
		/// Read-only here; the count comes straight from the model.
		/// </summary>
		public int RoomsCount => Model.RoomCount;

		public decimal? BaseArea
		{
			get { return Model.BaseArea; }
			set
			{
				if (Model.BaseArea == value)
					return;
				Model.BaseArea = value;
				OnPropertyChanged(nameof(BaseArea));
			}
		}

		public RoomTypeStructure Structure
		{
			get { return Model.Structure; }
			set
			{
				// There is no equality check, so every assignment notifies. Any value other than
				// Component forces HasCleaningSchedule to true: switching to Composite while it is
				// false sets it and raises its notification. Choosing Component leaves the
				// schedule flag as it was.
				Model.Structure = value;
				if (value != RoomTypeStructure.Component)
				{
					HasCleaningSchedule = true;
				}
				OnPropertyChanged(nameof(Structure));
			}
		}

		public int? SpringCleaningInterval
		{
			get { return Model.SpringCleaningInterval; }
			set
			{
				if (Model.SpringCleaningInterval == value)
					return;
				Model.SpringCleaningInterval = value;
				OnPropertyChanged(nameof(SpringCleaningInterval));
			}
		}

		public int? DryCleaningInterval
		{
			get { return Model.DryCleaningInterval; }
			set
			{
				if (Model.DryCleaningInterval == value)
					return;
				Model.DryCleaningInterval = value;
				OnPropertyChanged(nameof(DryCleaningInterval));
			}
		}

		public int ThisComponentCount
		{
			get { return Model.ThisComponentCount; }
			set
			{
				// Unlike most setters, this one notifies even when the value is unchanged.
				Model.ThisComponentCount = value;
				OnPropertyChanged(nameof(ThisComponentCount));
			}
		}

		public long? ParentRoomTypeId
		{
			get { return Model.ParentRoomTypeId; }
			set
			{
				if (Model.ParentRoomTypeId == value)
					return;
				Model.ParentRoomTypeId = value;
				OnPropertyChanged(nameof(ParentRoomTypeId));
			}
		}

		[ChildViewModel]
		public ManyToManyNestedCollection<RoomTypeEquipment, RoomTypeEquipmentViewModel, ServiceItemViewModel> RoomTypeEquipments
		{
			get
			{
				// Built once and cached; later reads return the same instance.
				if (_roomTypeEquipments == null)
				{
					if (Model.RoomTypeEquipments == null)
						Model.RoomTypeEquipments = new List<RoomTypeEquipment>();

					// The candidates are active, undeleted service items whose group has the
					// equipment system code. The first lambda creates a new link entity pointing
					// at this model for a chosen item. Links are keyed by ServiceItemId. Existing
					// model links are wrapped by the second factory, and the last lambda makes a
					// blank entity.
					_roomTypeEquipments = new ManyToManyNestedCollection<RoomTypeEquipment, RoomTypeEquipmentViewModel, ServiceItemViewModel>(
						Dictionaries.ServiceItem.Where(si => si.IsActive && si.DeletedDate == null && si.ServiceGroup?.SystemCode == ServiceGroup.SysEquipment),
						a => new RoomTypeEquipmentViewModel(new RoomTypeEquipment { RoomType = Model, ServiceItemId = a.Model.Id }, Dictionaries), proxy => proxy.Model.ServiceItemId,
						Model.RoomTypeEquipments,
						a => new RoomTypeEquipmentViewModel(a, Dictionaries),
						() => new RoomTypeEquipment());
				}
				return _roomTypeEquipments;
			}
		}
		public string SharedLockCode
		{
			get { return Model.SharedLockCode; }
			set
			{
				if (Model.SharedLockCode != value)
				{
					Model.SharedLockCode = value;
					OnPropertyChanged(nameof(SharedLockCode));
				}
			}
		}

		public string RevenueManagementGroup
		{
			get { return Model.RevenueManagementGroup; }
			set
			{
				if (Model.RevenueManagementGroup != value)
				{
					Model.RevenueManagementGroup = value;
					OnPropertyChanged(nameof(RevenueManagementGroup));
				}
			}
		}
		[ChildViewModel]
		public NestedObservableCollection<RoomType, RoomTypeViewModel> ChildRoomTypes
		{
			get
			{
				if (_childRoomTypes != null)
					return _childRoomTypes;

				if (Model.ChildRoomTypes == null)
					Model.ChildRoomTypes = new List<RoomType>();

				// Child view models are built with the full Context, the same way this view model
				// is constructed.
				_childRoomTypes = new NestedObservableCollection<RoomType, RoomTypeViewModel>(
					Model.ChildRoomTypes,
					rt => new RoomTypeViewModel(rt, Context),
					() =>
					{
						// Factory for a new child: it links back to this parent and copies its
						// PropertyId. It becomes a single-count Component of the room class with
						// no cleaning schedule.
						var roomType = new RoomType { ParentRoomType = Model, ParentRoomTypeId = Model.Id };
						// Single throws unless exactly one room class has the room system code.
						roomType.RoomTypeClassId = Dictionaries.RoomTypeClass.Single(a => a.SystemCode == RoomTypeClassEntity.SysRoom).Id;
						roomType.Structure = RoomTypeStructure.Component;
						roomType.ThisComponentCount = 1;
						roomType.PropertyId = Model.PropertyId;
						roomType.HasCleaningSchedule = false;
						// The factory runs after _childRoomTypes is assigned, so this reads the
						// cached collection. For example, children with SortOrder 100 and 250 give
						// 350. With no children and a parent SortOrder of 500, the new child gets
						// 600.
						roomType.SortOrder = ChildRoomTypes.Any()
							? ChildRoomTypes.Max(a => a.SortOrder) + 100
							: SortOrder + 100;
						return roomType;
					});
				return _childRoomTypes;
			}
		}

		[ChildViewModel(TrackInChangesAndErrorTracker = false)]
		public virtual NestedObservableCollection<RoomTypeAvailableCleaning, RoomTypeAvailableCleaningViewModel> AvailableCleanings
		{
			get
			{
				if (_availableCleanings == null)
				{
					if (Model.AvailableCleanings == null)
						Model.AvailableCleanings = new List<RoomTypeAvailableCleaning>();
					_availableCleanings = new NestedObservableCollection<RoomTypeAvailableCleaning, RoomTypeAvailableCleaningViewModel>(
						Model.AvailableCleanings,
						o => new RoomTypeAvailableCleaningViewModel(o, Dictionaries),
						() => new RoomTypeAvailableCleaning());
					// The attribute turns off automatic tracking, so the collection is registered
					// with the tracker here. That only happens once the property is first read.
					ChangesAndErrorsTracker.AddObjects(_availableCleanings);
					// Applies the initial preset marks. _availableCleanings is already set, so the
					// nested read of AvailableCleanings does not rebuild it.
					UpdateAvailableCleanings();
				}
				return _availableCleanings;
			}
		}

		[ChildViewModel(TrackInChangesAndErrorTracker = false)]
		public virtual NestedObservableCollection<RoomTypeSeating, RoomTypeSeatingViewModel> Seatings
		{
			get
			{
				if (_seatings == null)
				{
					if (Model.Seatings == null)
						Model.Seatings = new List<RoomTypeSeating>();
					_seatings = new NestedObservableCollection<RoomTypeSeating, RoomTypeSeatingViewModel>(
						Model.Seatings,
						o => new RoomTypeSeatingViewModel(o),
						() => new RoomTypeSeating());
					// Registered with the tracker manually, like AvailableCleanings, but there are
					// no preset marks to compute.
					ChangesAndErrorsTracker.AddObjects(_seatings);
				}
				return _seatings;
			}
		}

		/// <summary>
		/// Marks cleanings that are preset by this room type. A cleaning counts as preset if it is
		/// the arrival, departure or joint cleaning, or if it appears among the model's cyclic
		/// cleanings. When Model.CyclicCleanings is null, only the arrival, departure and joint
		/// cleanings can be marked preset. IsAvailable is only ever switched on here, never
		/// off, so a cleaning stays available after it stops being preset.
		/// </summary>
		private void UpdateAvailableCleanings()
		{
			// Materialised once so Contains does not re-run the projection for every entry. It
			// stays null when there are no cyclic cleanings.
			var cyclicCleaningIds = Model.CyclicCleanings?.Select(x => x.CleaningId).ToList();

			foreach (var roomTypeAvailableCleaningViewModel in AvailableCleanings)
			{
				// The static Equals is used, so an unset (null) cleaning property compares without
				// throwing.
				if (Equals(roomTypeAvailableCleaningViewModel.Cleaning, ArrivalCleaning) ||
					Equals(roomTypeAvailableCleaningViewModel.Cleaning, DepartureCleaning) ||
					Equals(roomTypeAvailableCleaningViewModel.Cleaning, JointCleaning) ||
					(cyclicCleaningIds != null &&
					cyclicCleaningIds.Contains(roomTypeAvailableCleaningViewModel.Cleaning.Id)))
				{
					roomTypeAvailableCleaningViewModel.IsAvailable = true;
					roomTypeAvailableCleaningViewModel.IsSelectedInPredefined = true;
				}
				else
				{
					roomTypeAvailableCleaningViewModel.IsSelectedInPredefined = false;
				}
			}
		}

		public bool AllowOverbooking
		{
			get { return Model.AllowOverbooking; }
			set
			{
				if (Model.AllowOverbooking == value)
					return;
				Model.AllowOverbooking = value;
				OnPropertyChanged(nameof(AllowOverbooking));
			}
		}

		public RoomTypeViewModel(RoomType model, ViewModelContext context)
			: base(model, context)
		{
			// Runs after the base constructor, so the base already holds the model and context
			// when UpdateModel is called.
			UpdateModel(model);
		}
	}
}
