// Stand-in for the Quirco common library: a named piece of work (usually a service call) run by
// a task manager.
using System;
using System.Threading.Tasks;

namespace Quirco.Common.Infrastructure.Operations
{
    public class Operation
    {
        public Operation(string name, Task task, bool assumeLongOperation = false, bool stopOnError = true, bool isStopable = true, bool hasProgress = false, bool isMain = false)
        {
            Name = name;
            Task = task;
            IsBlocking = assumeLongOperation;
            StopOnError = stopOnError;
            IsStopable = isStopable;
            HasProgress = hasProgress;
            IsMain = isMain;
        }

        /// <summary>
        /// An operation that runs the given work on a task of its own.
        /// </summary>
        public static Operation<T> Create<T>(string name, Func<T> work, bool isBlocking = false)
        {
            return new Operation<T>(name, new Task<T>(work), isBlocking);
        }

        public string Name { get; }

        /// <summary>
        /// The work; a task not yet started is started by the task manager.
        /// </summary>
        public Task Task { get; }

        /// <summary>
        /// The user has to wait for a blocking operation before going on.
        /// </summary>
        public bool IsBlocking { get; }

        /// <summary>
        /// A failure of this operation stops the operations queued after it.
        /// </summary>
        public bool StopOnError { get; }

        /// <summary>
        /// The user may cancel the operation while it runs.
        /// </summary>
        public bool IsStopable { get; }

        /// <summary>
        /// Progress is shown while the operation runs.
        /// </summary>
        public bool HasProgress { get; }

        /// <summary>
        /// The main work of a screen, shown above the other operations while it runs.
        /// </summary>
        public bool IsMain { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
