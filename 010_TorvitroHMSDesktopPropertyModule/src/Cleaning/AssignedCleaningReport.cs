/*
 * Flattens one cleaning assignment view model into a report row of strings, arrays, dates and a
 * guest layout, copying every value once in the constructor. Tag collections become arrays of tag
 * codes plus a "; "-joined string, and package ids are turned into codes through the assignment's
 * dictionary registry. GuestOutFullName, GuestOutTagsString, ReservationOutTagsString and
 * AllGuests are not assigned by the constructor and stay null unless set afterwards.
 */
using System;
using System.Linq;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.PropertyModule.Cleaning
{
	public class AssignedCleaningReport
	{
		public AssignedCleaningReport(CleaningAssignmentViewModel cleaningAssignmentViewModel)
		{
			Status = (string)cleaningAssignmentViewModel.Status;
			StatusString = cleaningAssignmentViewModel.Status?.Name;
			CleaningType = cleaningAssignmentViewModel.CleaningType.ToString();
			Points = cleaningAssignmentViewModel.CleaningPoints;
			Notes = cleaningAssignmentViewModel.CleaningNotes;
			// Room, RoomType with its RoomTypeCategory, and AssignedUser are dereferenced without
			// null checks, so they must be present. Room.Location, Status and Model are read with
			// ?. and may be null.
			Room = cleaningAssignmentViewModel.Room.Code;
			RoomName = cleaningAssignmentViewModel.Room.Name;
			RoomComment = cleaningAssignmentViewModel.Room.Comment;
			RoomLocation = cleaningAssignmentViewModel.Room.Location?.Name;
			RoomTypeCategory = cleaningAssignmentViewModel.RoomType.RoomTypeCategory.Name;
			RoomType = cleaningAssignmentViewModel.RoomType.Code;
			RoomTypeString = cleaningAssignmentViewModel.RoomType.Name;
			RoomStatus = cleaningAssignmentViewModel.RoomStatus;
			CleaningTypeString = cleaningAssignmentViewModel.CleaningType.Name;
			HousekeeperFullName = cleaningAssignmentViewModel.AssignedUser.FullName;
			GuestsLayout = cleaningAssignmentViewModel.Model?.GuestLayout;
			GuestNameWithInitials = cleaningAssignmentViewModel.GuestNameWithInitials;
			GuestFullName = cleaningAssignmentViewModel.GuestFullName;
			Layout = cleaningAssignmentViewModel.Layout;
			GuestStayDay = cleaningAssignmentViewModel.GuestStayDay.ToString();
			GuestArrivalDate = cleaningAssignmentViewModel.GuestArrivalDate;
			GuestDepartureDate = cleaningAssignmentViewModel.GuestDepartureDate;

			// Each tag group is independent: a null group leaves both its array and its joined
			// string null. Codes "A" and "B", for example, give ["A","B"] and "A; B".
			if (cleaningAssignmentViewModel.GuestTags != null)
			{
				GuestTags = cleaningAssignmentViewModel.GuestTags.Tags.Select(t => t.Code).ToArray();
				GuestTagsString = string.Join("; ", GuestTags);
			}
			if (cleaningAssignmentViewModel.ReservationTags != null)
			{
				ReservationTags = cleaningAssignmentViewModel.ReservationTags.Tags.Select(t => t.Code).ToArray();
				ReservationTagsString = string.Join("; ", ReservationTags);
			}
			if (cleaningAssignmentViewModel.RoomTags != null)
			{
				RoomTags = cleaningAssignmentViewModel.RoomTags.Tags.Select(t => t.Code).ToArray();
				RoomTagsString = string.Join("; ", RoomTags);
			}

			// The resulting array has one entry per package id, in the same order. An id that the
			// Package dictionary does not resolve gives a null entry rather than being dropped.
			if (cleaningAssignmentViewModel.Model?.PackageIds != null)
			{
				Packages = cleaningAssignmentViewModel.Model.PackageIds.Select(p => cleaningAssignmentViewModel.Dictionaries.Package.Get(p)?.Code).ToArray();
			}
		}

		/// <summary>
		/// Points, Notes and Packages have no setter, so only the constructor fills them. The other
		/// properties can be overwritten after construction.
		/// </summary>
		public decimal? Points { get; }

		public string Notes { get; }

		public string Status { get; set; }

		public string StatusString { get; set; }

		public string CleaningType { get; set; }


		public string CleaningTypeString { get; set; }

		public string Room { get; set; }

		public string RoomName { get; set; }

		public string RoomComment { get; set; }

		public string RoomLocation { get; set; }

		public string RoomTypeCategory { get; set; }

		public string RoomType { get; set; }

		public string RoomTypeString { get; set; }

		public string RoomStatus { get; set; }

		public string HousekeeperFullName { get; set; }

		public string GuestNameWithInitials { get; set; }

		public string GuestFullName { get; set; }

		/// <summary>
		/// Not filled from the view model; it stays null until a caller assigns it.
		/// </summary>
		public string GuestOutFullName { get; set; }

		public string GuestStayDay { get; set; }

		public string Layout { get; set; }

		public DateTime? GuestArrivalDate { get; set; }

		public DateTime? GuestDepartureDate { get; set; }

		public GuestsLayout GuestsLayout { get; set; }

		public string[] GuestTags { get; set; }

		public string[] ReservationTags { get; set; }

		public string[] RoomTags { get; set; }

		public string[] Packages { get; }

		public string GuestTagsString { get; set; }

		public string ReservationTagsString { get; set; }

		public string RoomTagsString { get; set; }

		public string GuestOutTagsString { get; set; }

		public string ReservationOutTagsString { get; set; }

		public string AllGuests { get; set; }
	}
}
