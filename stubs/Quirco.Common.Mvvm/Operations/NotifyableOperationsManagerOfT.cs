// Stand-in for the Quirco MVVM framework: NotifyableOperationsManager for an operation with a
// result and no payload in its confirmation requests.
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;

namespace Quirco.Common.Mvvm.Operations
{
    public class NotifyableOperationsManager<TResult> : NotifyableOperationsManager<TResult, object>
    {
        public NotifyableOperationsManager(ITaskManager taskManager, IModalDialogService modalDialogService, object container = null)
            : base(taskManager, modalDialogService, container)
        {
        }
    }
}
