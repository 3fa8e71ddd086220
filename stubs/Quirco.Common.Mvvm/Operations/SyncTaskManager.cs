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
            if (Wait(operation, onError))
                onSuccess?.Invoke();
            return Task.CompletedTask;
        }

        public Task Execute<T>(Operation<T> operation, Action<T> onSuccess, Func<Exception, bool> onError = null)
        {
            if (Wait(operation, onError))
                onSuccess?.Invoke(operation.Task.Result);
            return Task.CompletedTask;
        }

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
                    Log.Error("Operation '" + operation.Name + "' failed", error);
                return false;
            }
        }
    }
}
