// Stand-in for the Quirco MVVM framework: runs each operation to its end before returning
// (the SyncMode setting), calling back on the same thread.
using System;
using System.Threading.Tasks;
using Common.Logging;
using Quirco.Common.Infrastructure.Operations;

namespace Quirco.Common.Mvvm.Operations
{
    public class SyncTaskManager : ITaskManager
    {
        private static readonly ILog Log = LogManager.GetLogger<SyncTaskManager>();

        public Task Execute(Operation operation, Action onSuccess = null, Func<Exception, bool> onError = null)
        {
            try
            {
                if (!Wait(operation, onError))
                    return Task.CompletedTask;
            }
            catch (AggregateException ex)
            {
                return Task.FromException(ex);
            }
            onSuccess?.Invoke();
            return Task.CompletedTask;
        }

        public Task<T> Execute<T>(Operation<T> operation, Action<T> onSuccess = null, Func<Exception, bool> onError = null)
        {
            try
            {
                if (!Wait(operation, onError))
                    return Task.FromResult(default(T));
            }
            catch (AggregateException ex)
            {
                return Task.FromException<T>(ex);
            }
            onSuccess?.Invoke(operation.Task.Result);
            return Task.FromResult(operation.Task.Result);
        }

        /// <summary>
        /// False when the operation failed and onError handled it; an error not handled is logged
        /// and thrown as an AggregateException.
        /// </summary>
        private static bool Wait(Operation operation, Func<Exception, bool> onError)
        {
            try
            {
                if (operation.Task.Status == TaskStatus.Created)
                    operation.Task.RunSynchronously();
                operation.Task.Wait();
                return true;
            }
            catch (Exception ex)
            {
                var error = ex is AggregateException aggregate ? aggregate.GetBaseException() : ex;
                if (onError == null || !onError(error))
                {
                    Log.Error("Operation '" + operation.Name + "' failed", error);
                    throw new AggregateException(error);
                }
                return false;
            }
        }
    }
}
