/*
 * Declares the four fixed task statuses as static instances, each pairing a short code with a
 * display name handed to EntityEnum.
 */
using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities.Tasks
{
    /// <summary>
    /// Status of a task (stored as its code in Task.Status).
    /// </summary>
    [DataContract]
    public class TaskStatus : EntityEnum<TaskStatus>
    {
        /// <summary>
        /// The code strings are the values stored, so changing one would no longer match tasks
        /// already saved with it.
        /// </summary>
        public static readonly TaskStatus New = new TaskStatus("NEW", "New");
        public static readonly TaskStatus InProgress = new TaskStatus("INPROG", "In progress");
        public static readonly TaskStatus Completed = new TaskStatus("DONE", "Completed");
        public static readonly TaskStatus Cancelled = new TaskStatus("CANCEL", "Cancelled");

        public TaskStatus()
        {
        }

        public TaskStatus(string code, string name)
            : base(code, name)
        {
        }
    }
}
