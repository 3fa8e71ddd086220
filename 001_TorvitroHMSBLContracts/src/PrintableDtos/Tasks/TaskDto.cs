/*
 * Flattens a task entity into printable text and dictionary DTOs. Scalar fields are copied as they
 * are, dates become short date strings and the status becomes the name of its parsed value. Room,
 * task type and assignee are resolved only when a dictionary registry is given.
 */
using Torvitro.HMS.BL.Contracts.PrintableDtos.Shared;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Tasks;
using System;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Tasks
{
    public class TaskDto
    {
        private TaskDto(){}

        public TaskDto(IDictionaryRegistry dictionary, Torvitro.HMS.Entities.Tasks.Task task)
        {
            this.Id = task.Id;
            Summary = task.Summary;
            Description = task.Description;
            Priority = task.Priority;
            Status = TaskStatus.Parse(task.Status).Name;
            // ToShortDateString follows the current thread culture, so the same date can print
            // differently on differently configured machines; null dates stay null rather than
            // becoming empty strings.
            StartDate = task.StartDate?.ToShortDateString();
            CompletedDate = task.CompletedDate?.ToShortDateString();
            // ModifiedDate is not nullable, so it is always formatted.
            ModifiedDate = task.ModifiedDate.ToShortDateString();
            DueDate = task.DueDate?.ToShortDateString();
            Points = task.Points;

            // With a null registry Room, TaskType and Assignee stay null while all other
            // properties are filled.
            if (dictionary != null)
            {
                // GetDto returns null for a null or unknown id, so a task without a room or type
                // gets null here instead of an exception.
                this.Room = dictionary.GetDto<Room>(task.RoomId);
                this.TaskType = dictionary.GetDto<TaskType>(task.TaskTypeId);
                // The assignee goes through GetById directly, so if the registry yields no user,
                // the UserDto constructor receives null.
                if (task.AssignedUserId != null)
                {
                    this.Assignee = new User.UserDto(
                        dictionary.GetById<Quirco.Common.Entities.Security.User>(task.AssignedUserId.Value));
                }
            }
        }

        public Int64 Id { get; private set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Summary")]  
        public string Summary { get; private set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Description")]  
        public string Description { get; private set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Priority")]  
        public TaskPriority Priority { get; private set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Room")]  
        public Shared.DictionaryEntityDto Room { get; private set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Дата начала")]  
        public string StartDate { get; private set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Дата окончания")]  
        public string CompletedDate { get; private set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Дата измененения")]  
        public string ModifiedDate { get; private set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Срок выполнения")]  
        public string DueDate { get; private set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Баллы")]
        public decimal Points { get; private set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Исполнитель")]
        public User.UserDto Assignee { get; private set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Статус")]
        public string Status { get; private set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Тип задачи")]
        public DictionaryEntityDto TaskType { get; private set; }
    }
}
