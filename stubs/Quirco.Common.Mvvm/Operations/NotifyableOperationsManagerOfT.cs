// Stand-in for the Quirco MVVM framework: NotifyableOperationsManager whose operations return the
// same type their confirmation requests carry (an owner model).
using System;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.Mvvm.Dialogs;

namespace Quirco.Common.Mvvm.Operations
{
    public class NotifyableOperationsManager<TResult> : NotifyableOperationsManager<TResult, TResult>
    {
        public NotifyableOperationsManager(ITaskManager taskManager, IModalDialogService modalDialogService, Action<NotificationContainer<TResult>> ac = null, object context = null, INotifyableOperationsStepsBuilder operationsStepsBuilder = null, object container = null)
            : base(taskManager, modalDialogService, ac, context, operationsStepsBuilder, container)
        {
        }
    }
}
