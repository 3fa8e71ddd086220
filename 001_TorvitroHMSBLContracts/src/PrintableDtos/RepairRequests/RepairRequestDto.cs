/*
 * Turns a repair request entity into a read-only display record whose fields carry Russian Display
 * labels. Status and out-of-order type are parsed into named values in every case. Room, repair
 * type, users and cleaning type are resolved only when a dictionary registry is supplied. With a
 * null registry those reference fields stay null, and the scalar fields are still filled.
 */
using System;
using System.ComponentModel.DataAnnotations;

using Torvitro.HMS.BL.Contracts.PrintableDtos.Shared;
using Torvitro.HMS.BL.Contracts.PrintableDtos.User;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.RepairRequests
{
	public class RepairRequestDto
	{
		private RepairRequestDto()
		{
		}

		/// <summary>
		/// The repair must be non-null, and its Status must be a value RepairRequestStatus.Parse
		/// accepts, because the parsed Name is read directly. Priority is stored as the text of its
		/// ToString.
		/// </summary>
		public RepairRequestDto(IDictionaryRegistry dictionary, RepairRequest repair)
		{
			this.Id = repair.Id;
			this.Notes = repair.Notes;
			this.Status = RepairRequestStatus.Parse(repair.Status).Name;
			this.StartDate = repair.StartDate;
			this.EndDate = repair.EndDate;
			this.Priority = repair.Priority.ToString();
			// An empty or null OutOfOrderType yields the localized "Minor repair" text. Any other
			// value must parse as an OutOfOrderType.
			this.OutOfOrder = string.IsNullOrEmpty(repair.OutOfOrderType) ? "Minor repair".Loc() : OutOfOrderType.Parse(repair.OutOfOrderType).Name;

			// Every dictionary-based lookup sits inside this guard, so callers can pass null to
			// get a record without related entities.
			if (dictionary != null)
			{
				this.Room = dictionary.GetDto<Room>(repair.RoomId);
				// A missing RepairTypeId is looked up as 0. The result depends on what GetDto
				// returns for that key.
				this.RepairType = dictionary.GetDto<RepairType>(repair.RepairTypeId ?? 0);
				if (repair.CreatedUserId != null)
				{
					// A user DTO is built only when the matching id is present, so CreatedUser,
					// Assignee and CoAssignee remain null for unset ids.
					this.CreatedUser = new UserDto(dictionary.GetById<Quirco.Common.Entities.Security.User>(repair.CreatedUserId.Value));
				}

				if (repair.AssignedUserId.HasValue)
				{
					this.Assignee = new UserDto(dictionary.GetById<Quirco.Common.Entities.Security.User>(repair.AssignedUserId.Value));
				}

				if (repair.CoAssignedUserId.HasValue)
				{
					this.CoAssignee = new UserDto(dictionary.GetById<Quirco.Common.Entities.Security.User>(repair.CoAssignedUserId.Value));
				}

				if (repair.AfterCleaningTypeId.HasValue)
				{
					// The cleaning type is read with .Name without a null check, so a set
					// AfterCleaningTypeId must resolve in the registry.
					this.CleaningType = dictionary.GetById<CleaningType>(repair.AfterCleaningTypeId.Value).Name;
				}
			}
		}

		public long Id { get; private set; }

		[Display(Name = "Приоритет")]
		public string Priority { get; private set; }

		[Display(Name = "Дата начала")]
		public DateTime StartDate { get; private set; }

		[Display(Name = "Дата окончания")]
		public DateTime EndDate { get; private set; }

        [Display(Name = "Тип")]
		public DictionaryEntityDto RepairType { get; private set; }

		[Display(Name = "Статус")]
		public string Status { get; private set; }

		[Display(Name = "Автор")]
		public UserDto CreatedUser { get; private set; }

        [Display(Name = "Исполнитель")]
		public UserDto Assignee { get; private set; }

        [Display(Name = "Соисполнитель")]
		public UserDto CoAssignee { get; private set; }

		[Display(Name = "Описание")]
		public string Notes { get; private set; }

		[Display(Name = "Номер комнаты")]
		public DictionaryEntityDto Room { get; private set; }

		[Display(Name = "Вывод из наличия")]
		public string OutOfOrder { get; private set; }

		[Display(Name = "Тип уборки после ремонта")]
		public string CleaningType { get; private set; }
	}
}
