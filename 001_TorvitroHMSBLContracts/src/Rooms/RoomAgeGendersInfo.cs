/*
 * Data contract for the genders and birth dates of one room's occupants, with optional arrival and
 * departure dates; any birth date may be null.
 */
using System;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Rooms
{
	[DataContract]
	public class RoomAgeGendersInfo
	{
		[DataMember]
		public long RoomId { get; set; }

		[DataMember]
		public Gender[] Genders { get; set; }

		[DataMember]
		public DateTime?[] Birthdays { get; set; }

		[DataMember]
		public DateTime? ArrivalDate { get; set; }

		[DataMember]
		public DateTime? DepartureDate { get; set; }
	}
}
