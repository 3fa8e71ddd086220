// Stand-in for the Quirco common library: runs operations and reports their end, success or
// error, back to the caller's thread.
using System;
using System.Threading.Tasks;

namespace Quirco.Common.Infrastructure.Operations
{
    public interface ITaskManager
    {
        /// <summary>
        /// completedCallback runs on success; onError returns true when it handled the error. The
        /// task returned ends after the callbacks ran.
        /// </summary>
        Task Execute(Operation operation, Action completedCallback = null, Func<Exception, bool> onError = null);

        /// <summary>
        /// The task returned gives the result; it fails (with an AggregateException) only when the
        /// error was not handled.
        /// </summary>
        Task<T> Execute<T>(Operation<T> operation, Action<T> onSuccess = null, Func<Exception, bool> onError = null);
    }
}
