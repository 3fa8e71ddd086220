// Stand-in for the Quirco MVVM framework: NotifyableOperationsManager for an operation with a
// result, whose confirmation request may carry data (the payload) the questions are about; the
// payload comes back to the operation builder in the answers container and is handed to the
// payload callback (ac). The steps builder (or the context, when it is one) builds the steps of
// the questions; the context is passed on to it.
using System;
using System.Threading.Tasks;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.Mvvm.Dialogs;

namespace Quirco.Common.Mvvm.Operations
{
    public class NotifyableOperationsManager<TResult, TPayload>
    {
        private readonly ITaskManager _taskManager;
        private readonly IModalDialogService _modalDialogService;
        private readonly Action<NotificationContainer<TPayload>> _ac;
        private readonly object _context;
        private readonly INotifyableOperationsStepsBuilder _stepsBuilder;

        public NotifyableOperationsManager(ITaskManager taskManager, IModalDialogService modalDialogService, Action<NotificationContainer<TPayload>> ac = null, object context = null, INotifyableOperationsStepsBuilder operationsStepsBuilder = null, object container = null)
        {
            _taskManager = taskManager;
            _modalDialogService = modalDialogService;
            _ac = ac;
            _context = context;
            _stepsBuilder = operationsStepsBuilder ?? context as INotifyableOperationsStepsBuilder;
        }

        public Task ExecuteConfirmableOperation(Func<NotificationContainer<TPayload>, Operation<TResult>> operationBuilder, Action<TResult> onSuccess, Func<Exception, bool> onError = null)
        {
            return Run(new NotificationContainer<TPayload>(), c => operationBuilder((NotificationContainer<TPayload>)c), onSuccess, onError);
        }

        /// <summary>
        /// As above, starting from the answers already in <paramref name="confirmations"/>.
        /// </summary>
        public Task ExecuteConfirmableOperation(NotificationContainer<TPayload> confirmations, Func<NotificationContainer<TPayload>, Operation<TResult>> operationBuilder, Action<TResult> onSuccess, Func<Exception, bool> onError = null)
        {
            return Run(confirmations ?? new NotificationContainer<TPayload>(), c => operationBuilder((NotificationContainer<TPayload>)c), onSuccess, onError);
        }

        /// <summary>
        /// An operation whose result is of another type than the manager's.
        /// </summary>
        public Task ExecuteConfirmableOperationWithNoPayload<TOtherResult>(Func<NotificationContainer, Operation<TOtherResult>> operationBuilder, Action<TOtherResult> onSuccess, Func<Exception, bool> onError = null)
        {
            return new NotifyableOperationsManager<TOtherResult, TPayload>(_taskManager, _modalDialogService, _ac, _context, _stepsBuilder)
                .ExecuteConfirmableOperationWithNoPayload(operationBuilder, onSuccess, onError);
        }

        /// <summary>
        /// The operation gets the plain answers container, the type the requests declare.
        /// </summary>
        public Task ExecuteConfirmableOperationWithNoPayload(Func<NotificationContainer, Operation<TResult>> operationBuilder, Action<TResult> onSuccess, Func<Exception, bool> onError = null)
        {
            return Run(new NotificationContainer(), operationBuilder, onSuccess, onError);
        }

        private Task Run(NotificationContainer answers, Func<NotificationContainer, Operation<TResult>> operationBuilder, Action<TResult> onSuccess, Func<Exception, bool> onError)
        {
            return _taskManager.Execute(operationBuilder(answers), onSuccess, ex =>
            {
                var questions = NotifyableOperationsManager.GetQuestions(ex);
                if (questions == null)
                    return onError?.Invoke(ex) ?? false;
                if (answers is NotificationContainer<TPayload> withPayload && questions.GetType().GetProperty("Payload")?.GetValue(questions) is TPayload payload)
                {
                    withPayload.Payload = payload;
                    _ac?.Invoke(withPayload);
                }
                if (NotifyableOperationsManager.Confirm(_modalDialogService, questions, answers, _stepsBuilder, _context))
                    Run(answers, operationBuilder, onSuccess, onError);
                return true;
            });
        }
    }
}
