// Stand-in for the Quirco common library: a named piece of work (usually a service call) run by
// a task manager.
using System.Threading.Tasks;

namespace Quirco.Common.Infrastructure.Operations
{
    public class Operation
    {
        public Operation(string name, Task task, bool isBlocking = false)
        {
            Name = name;
            Task = task;
            IsBlocking = isBlocking;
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

        public override string ToString()
        {
            return Name;
        }
    }
}
