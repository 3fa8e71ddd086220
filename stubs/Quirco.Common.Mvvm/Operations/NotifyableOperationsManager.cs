// Stand-in for the Quirco MVVM framework: runs a server operation that may first need the user to
// confirm something. The server asks by failing with a FaultException whose detail is a
// NotificationContainer listing the questions; each question not yet answered is shown in a
// confirmation dialog, and when the user confirms them all the operation is built again with the
// answers and run again. A refused question ends the operation quietly.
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
        /// Asks each question not answered yet; true when the user confirmed them all (they are then
        /// marked answered in the answers container).
        /// </summary>
        internal static bool Confirm(IModalDialogService modalDialogService, NotificationContainer questions, NotificationContainer answers)
        {
            foreach (var question in questions.Items.Where(q => !answers.IsReviewed(q.Id)))
            {
                if (modalDialogService.ShowDialog(new NotificationsWizardStepViewModel(question, answers)) != true)
                    return false;
            }
            return true;
        }
    }
}
