// Stand-in for the Quirco MVVM framework: NotifyableOperationsManager for an operation with a
// result, whose confirmation request may carry data (the payload) the questions are about; the
// payload comes back to the operation builder in the answers container.
using System;
using System.Threading.Tasks;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;

namespace Quirco.Common.Mvvm.Operations
{
    public class NotifyableOperationsManager<TResult, TPayload>
    {
        private readonly ITaskManager _taskManager;
        private readonly IModalDialogService _modalDialogService;

        public NotifyableOperationsManager(ITaskManager taskManager, IModalDialogService modalDialogService, object container = null)
        {
            _taskManager = taskManager;
            _modalDialogService = modalDialogService;
        }

        public Task ExecuteConfirmableOperation(Func<NotificationContainer<TPayload>, Operation<TResult>> operationBuilder, Action<TResult> onSuccess, Func<Exception, bool> onError = null)
        {
            return Run(new NotificationContainer<TPayload>(), operationBuilder, onSuccess, onError);
        }

        public Task ExecuteConfirmableOperationWithNoPayload(Func<NotificationContainer, Operation<TResult>> operationBuilder, Action<TResult> onSuccess, Func<Exception, bool> onError = null)
        {
            return ExecuteConfirmableOperation(c => operationBuilder(c), onSuccess, onError);
        }

        private Task Run(NotificationContainer<TPayload> answers, Func<NotificationContainer<TPayload>, Operation<TResult>> operationBuilder, Action<TResult> onSuccess, Func<Exception, bool> onError)
        {
            return _taskManager.Execute(operationBuilder(answers), onSuccess, ex =>
            {
                var questions = NotifyableOperationsManager.GetQuestions(ex);
                if (questions == null)
                    return onError?.Invoke(ex) ?? false;
                var withPayload = questions as NotificationContainer<TPayload>;
                if (withPayload != null)
                    answers.Payload = withPayload.Payload;
                if (NotifyableOperationsManager.Confirm(_modalDialogService, questions, answers))
                    Run(answers, operationBuilder, onSuccess, onError);
                return true;
            });
        }
    }
}
