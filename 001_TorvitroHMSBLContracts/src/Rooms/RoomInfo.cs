/*
 * Data contract for one room as shown in room lists: its type, state, cleaning details, location,
 * tags, usage count, the current reservation number and guest name parts, and details of the
 * current hold status. GuestFullName and GuestInfo are worked out on read from the serialized
 * members and are not data members themselves.
 */
using System;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Formatting;

namespace Torvitro.HMS.BL.Contracts.Rooms
{
	[DataContract]
	public class RoomInfo : IHasTagsEntity
	{
		[DataMember]
		public long RoomId { get; set; }

		[DataMember]
		public long RoomTypeId { get; set; }

		[DataMember]
		public RoomState RoomState { get; set; }

		[DataMember]
		public string CleaningStatus { get; set; }

		[DataMember]
		public long? CleaningTypeId { get; set; }

		[DataMember]
		public bool? IsVisuallyOccupied { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Code { get; set; }

		[DataMember]
		public float SortOrder { get; set; }

		[DataMember]
		public long LocationId { get; set; }

		[DataMember]
		public string SerializedTags { get; set; }

		[DataMember]
		public int TimesUsed { get; set; }

		[DataMember]
		public string ReservationGenericNo { get; set; }

		[DataMember]
		public string GuestFirstName { get; set; }

		[DataMember]
		public string GuestMiddleName { get; set; }

		[DataMember]
		public string GuestLastName { get; set; }

		/// <summary>
		/// The name parts are passed last, first, middle; the formatter decides how they are joined
		/// and how missing parts are handled.
		/// </summary>
		public string GuestFullName => NamesFormatter.GetFullName(GuestLastName, GuestFirstName, GuestMiddleName);

		/// <summary>
		/// Null whenever there is no reservation number, even if guest names are set. Otherwise it
		/// is the number, a space and the full name, so "R1" with a guest gives "R1 " followed by
		/// the name, and an empty number gives a leading space.
		/// </summary>
		public string GuestInfo
		{
			get
			{
				if (ReservationGenericNo == null)
					return null;
				return ReservationGenericNo + " " + GuestFullName;
			}
		}

        [DataMember]
        public long? CurrentHoldStatusCreatedUserId { get; set; }

        [DataMember]
        public DateTime? CurrentHoldStatusCreatedDate { get; set; }

        [DataMember]
        public string CurrentHoldStatusComment { get; set; }
    }
}
