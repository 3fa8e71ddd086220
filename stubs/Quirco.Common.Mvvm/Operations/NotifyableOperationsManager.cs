// Stand-in for the Quirco MVVM framework: runs a server operation that may first need the user to
// confirm something. The server asks by failing with a FaultException whose detail is a
// NotificationContainer listing the questions; each question not yet answered is shown in a
// confirmation dialog, and when the user confirms them all the operation is built again with the
// answers and run again. A refused question ends the operation quietly. A steps builder may give
// a question its own step (for example choosing among duplicates).
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.Mvvm.Dialogs;

namespace Quirco.Common.Mvvm.Operations
{
    public class NotifyableOperationsManager
    {
        private readonly ITaskManager _taskManager;
        private readonly IModalDialogService _modalDialogService;

        public NotifyableOperationsManager(ITaskManager taskManager, IModalDialogService modalDialogService, object container = null)
        {
            _taskManager = taskManager;
            _modalDialogService = modalDialogService;
        }

        public Task ExecuteConfirmableOperation(Func<NotificationContainer, Operation> operationBuilder, Action onSuccess = null, Func<Exception, bool> onError = null)
        {
            return Run(new NotificationContainer(), operationBuilder, onSuccess, onError);
        }

        /// <summary>
        /// An operation with a result; the result goes to <paramref name="onSuccess"/>.
        /// </summary>
        public Task ExecuteConfirmableOperationWithNoPayload<TResult>(Func<NotificationContainer, Operation<TResult>> operationBuilder, Action<TResult> onSuccess, Func<Exception, bool> onError = null)
        {
            return new NotifyableOperationsManager<TResult, object>(_taskManager, _modalDialogService)
                .ExecuteConfirmableOperationWithNoPayload(operationBuilder, onSuccess, onError);
        }

        private Task Run(NotificationContainer answers, Func<NotificationContainer, Operation> operationBuilder, Action onSuccess, Func<Exception, bool> onError)
        {
            return _taskManager.Execute(operationBuilder(answers), onSuccess, ex =>
            {
                var questions = GetQuestions(ex);
                if (questions == null)
                    return onError?.Invoke(ex) ?? false;
                if (Confirm(_modalDialogService, questions, answers))
                    Run(answers, operationBuilder, onSuccess, onError);
                return true;
            });
        }

        /// <summary>
        /// The questions of a confirmation request from the server; null for any other error.
        /// </summary>
        internal static NotificationContainer GetQuestions(Exception ex)
        {
            var fault = (ex as AggregateException)?.InnerExceptions.FirstOrDefault() ?? ex;
            return fault is FaultException
                ? fault.GetType().GetProperty("Detail")?.GetValue(fault) as NotificationContainer
                : null;
        }

        /// <summary>
        /// Asks each question not answered yet, in the step the steps builder gives for it or else
        /// in the plain confirmation step; true when the user confirmed them all (they are then
        /// marked answered in the answers container).
        /// </summary>
        internal static bool Confirm(IModalDialogService modalDialogService, NotificationContainer questions, NotificationContainer answers, INotifyableOperationsStepsBuilder stepsBuilder = null, object context = null)
        {
            foreach (var question in questions.Items.Where(q => !answers.IsReviewed(q.Id)))
            {
                var step = stepsBuilder?.GetStep(question, questions, context) ?? new NotificationsWizardStepViewModel(question, answers);
                if (modalDialogService.ShowDialog(step) != true)
                    return false;
                answers.MarkAsReviewed(question);
            }
            return true;
        }
    }
}
