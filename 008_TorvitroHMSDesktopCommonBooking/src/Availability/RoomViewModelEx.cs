/*
 * Wraps one availability row for a room together with that room's view model, exposing the row's
 * dates, occupancy, neighbour dates and repair data for binding. The constructor keeps the room
 * and its entity, then hands the row to the base class through UpdateModel. The date and Index
 * setters write straight into the row and raise change notifications. Equality and hashing depend
 * only on the room entity captured at construction, so two wrappers for the same room are equal
 * whatever their rows hold.
 */
using System;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Booking.Availability
{
	/// <summary>
	/// Доопределенный класс RoomViewModel
	/// </summary>
	public class RoomViewModelEx : ViewModel<AvailabilityRowForRoom>
	{
		private readonly RoomViewModel _room;

		public RoomViewModelEx(RoomViewModel room, AvailabilityRowForRoom availability)
		{
			_room = room;
			// Captured once, so a later change to room.Model does not alter equality or the hash
			// code.
			_roomModel = room.Model;
			UpdateModel(availability);
		}

		/// <summary>
		/// Номер
		/// </summary>
		public RoomViewModel Room
		{
			get { return _room; }
		}

		/// <summary>
		/// Комментарий к услуге размещения
		/// </summary>
		public string Comment
		{
			get
			{
				return Model.OccupationComment;
			}
		}

		private LocationViewModel _roomLocation;
		public LocationViewModel RoomLocation
		{
			get
			{
				// Until Room and its Location are both non-null the field stays null and every
				// read checks again; once set, it is kept.
				if (_roomLocation == null && Room != null && Room.Location != null)
				{
					_roomLocation = Room.Location;
				}
				return _roomLocation;
			}
		}

		private bool? _isOccupied;
		/// <summary>
		/// Флаг - занят ли номер
		/// </summary>
		public bool IsOccupied
		{
			get
			{
				// Read from the model only on first access, so a row passed in later through
				// UpdateModel does not change the value already returned.
				if (!_isOccupied.HasValue)
					_isOccupied = Model.IsOccupied;
				return _isOccupied.Value;
			}
		}

		/// <summary>
		/// Дата заезда
		/// </summary>
		public DateTime? ArrivalDateTime
		{
			get { return Model.ArrivalDateTime; }
			set
			{
				// Skipping equal values avoids a redundant PropertyChanged; two nulls compare
				// equal here.
				if (Model.ArrivalDateTime == value)
					return;
				Model.ArrivalDateTime = value;
				OnPropertyChanged("ArrivalDateTime");
			}
		}

		/// <summary>
		/// Дата фактического выезда.
		/// </summary>
		public DateTime? DepartureFactDateTime
		{
			get { return Model.DepartureFactDateTime; }
			set
			{
				if (Model.DepartureFactDateTime == value)
					return;
				Model.DepartureFactDateTime = value;
				OnPropertyChanged("DepartureFactDateTime");
			}
		}

		/// <summary>
		/// Дата плановая выезда.
		/// </summary>
		public DateTime? DepartureDateTime
		{
			get { return Model.DepartureDateTime; }
			set
			{
				if (Model.DepartureDateTime == value)
					return;
				Model.DepartureDateTime = value;
				OnPropertyChanged("DepartureDateTime");
			}
		}

		/// <summary>
		/// Дата заезда следующей услуги
		/// </summary>
		public DateTime? NeighbourArrivalDate
		{
			get { return Model.NeighbourArrivalDate; }
		}

		/// <summary>
		/// Дата выезда предыдущей услуги
		/// </summary>
		public DateTime? NeighbourDepartureDate
		{
			get { return Model.NeighbourDepartureDate; }
		}

		/// <summary>
		/// Пол возможных пассажиров
		/// </summary>
		public Gender[] Genders
		{
			get { return Model.Genders; }
		}

		/// <summary>
		/// Возможный возраст пассажиров
		/// </summary>
		public int[] Ages
		{
			get { return Model.Ages; }
		}

		/// <summary>
		/// Индекс (визуальная позиция номера)
		/// </summary>
		public int Index
		{
			get
			{
				return Model.Index;
			}
			set
			{
				if (Model.Index == value)
					return;
				Model.Index = value;
				OnPropertyChanged("Index");
			}
		}

		public bool HasPreviousRepair
		{
			get { return Model.HasRepairInPreviousTimeline; }
		}

		public Entities.Availability.OccupationItemRepairRequestDto RepairRequestDto
		{
			get { return Model.RepairRequestDto; }
		}
		#region Реализация IEquatable для RoomViewModelEx

		private readonly Room _roomModel;

		protected bool Equals(RoomViewModelEx other)
		{
			// The static object.Equals treats two null entities as equal and otherwise defers to
			// the entity's own Equals.
			return Equals(_roomModel, other._roomModel);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// An exact type check, so an instance of a derived type never equals a base-type
			// instance.
			if (obj.GetType() != this.GetType())
				return false;
			return Equals((RoomViewModelEx)obj);
		}

		public override int GetHashCode()
		{
			// A null entity hashes to 0, consistent with two null entities being equal.
			return _roomModel == null ? 0 : _roomModel.GetHashCode();
		}
		#endregion
	}
}
