// Stand-in for the Quirco MVVM framework: runs operations in the background and calls back on
// the thread that started them (the UI thread), showing them as running meanwhile.
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Logging;
using Quirco.Common.Infrastructure.Operations;

namespace Quirco.Common.Mvvm.Operations
{
    public class AsyncTaskManager : ITaskManager
    {
        private static readonly ILog Log = LogManager.GetLogger<AsyncTaskManager>();
        private readonly IAsyncOperationsInfo _operationsInfo;

        public AsyncTaskManager(IAsyncOperationsInfo operationsInfo)
        {
            _operationsInfo = operationsInfo;
        }

        public Task Execute(Operation operation, Action onSuccess = null, Func<Exception, bool> onError = null)
        {
            return Run<bool>(operation, () => { onSuccess?.Invoke(); return true; }, onError);
        }

        public Task<T> Execute<T>(Operation<T> operation, Action<T> onSuccess = null, Func<Exception, bool> onError = null)
        {
            return Run(operation, () => { onSuccess?.Invoke(operation.Task.Result); return operation.Task.Result; }, onError);
        }

        private Task<T> Run<T>(Operation operation, Func<T> onSuccess, Func<Exception, bool> onError)
        {
            var done = new TaskCompletionSource<T>();
            var context = SynchronizationContext.Current;
            _operationsInfo.Started(operation);
            if (operation.Task.Status == TaskStatus.Created)
                operation.Task.Start();
            operation.Task.ContinueWith(t =>
            {
                SendOrPostCallback complete = state =>
                {
                    _operationsInfo.Finished(operation);
                    if (t.IsFaulted || t.IsCanceled)
                    {
                        var error = t.IsCanceled ? new OperationCanceledException(operation.Name) : t.Exception.GetBaseException();
                        if (onError == null || !onError(error))
                        {
                            Log.Error("Operation '" + operation.Name + "' failed", error);
                            done.TrySetException(new AggregateException(error));
                        }
                        else
                            done.TrySetResult(default(T));
                        return;
                    }
                    try
                    {
                        done.TrySetResult(onSuccess());
                    }
                    catch (Exception ex)
                    {
                        done.TrySetException(ex);
                        throw;
                    }
                };
                if (context != null)
                    context.Post(complete, null);
                else
                    complete(null);
            }, TaskScheduler.Default);
            return done.Task;
        }
    }
}
