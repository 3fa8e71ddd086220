// Stand-in for the Quirco common library: an operation with a result.
using System.Threading.Tasks;

namespace Quirco.Common.Infrastructure.Operations
{
    public class Operation<T> : Operation
    {
        public Operation(string name, Task<T> task, bool assumeLongOperation = false, bool stopOnError = true, bool isStopable = true, bool hasProgress = false, bool isMain = false)
            : base(name, task, assumeLongOperation, stopOnError, isStopable, hasProgress, isMain)
        {
        }

        public new Task<T> Task => (Task<T>)base.Task;
    }
}
