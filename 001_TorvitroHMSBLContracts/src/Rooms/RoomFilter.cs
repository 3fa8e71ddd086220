/*
 * Filter for querying rooms, extending the tag filter with room type, location, cleaning, state,
 * key card, extension and date criteria for one property. It can be cloned so that a caller can
 * adjust a copy without changing the original list criteria.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Clients = Torvitro.HMS.BL.Contracts.Clients;
using Entities = Torvitro.HMS.Entities;
using Dictionaries = Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.Rooms
{
	[DataContract]
	public class RoomFilter
		: Clients.TagFilter, ICloneable
	{
		[DataMember]
		public bool? IsAssigned { get; set; }

		[DataMember]
		public string ExtensionNumber { get; set; }

		[DataMember]
		public List<long> RoomTypeIds { get; set; }

		[DataMember]
		public List<long> LocationIds { get; set; }

		[DataMember]
		public List<long> CleaningTypeIds { get; set; }

		[DataMember]
		public List<Entities.CleaningStatus> CleaningStatuses { get; set; }

		[DataMember]
		public List<string> RoomTypeClasses { get; set; }

		[DataMember]
		public Dictionaries.RoomState? RoomState { get; set; }

		[DataMember]
		public long PropertyId { get; set; }

		[DataMember]
		public string KeyCardId { get; set; }

		[DataMember]
		public DateTime DateFrom { get; set; }

		[DataMember]
		public DateTime DateTo { get; set; }

		[DataMember]
		public bool LoadReservationDetails { get; set; } = false;

		[DataMember]
		public bool? ReturnTags { get; set; }

		/// <summary>
		/// MemberwiseClone gives a shallow copy, so the four id and status lists are copied again
		/// with ToList, letting the clone's lists change without touching the original's. A null
		/// list stays null. RoomTypeClasses and the inherited members are still shared by
		/// reference.
		/// </summary>
		public object Clone()
		{
			var roomFilter = (RoomFilter)this.MemberwiseClone();
			roomFilter.LocationIds = LocationIds?.ToList();
			roomFilter.CleaningStatuses = CleaningStatuses?.ToList();
			roomFilter.RoomTypeIds = RoomTypeIds?.ToList();
			roomFilter.CleaningTypeIds = CleaningTypeIds?.ToList();
			return roomFilter;
		}
	}
}
