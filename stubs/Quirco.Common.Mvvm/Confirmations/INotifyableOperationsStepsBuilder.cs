// Stand-in for the Quirco MVVM framework: builds the confirmation wizard step shown for a question
// the server sent back (for example the list of duplicates to choose from); null leaves the
// question to the plain confirmation step.
using Quirco.Common.Infrastructure.Confirmations;

namespace Quirco.Common.Mvvm.Confirmations
{
    public interface INotifyableOperationsStepsBuilder
    {
        NotificationsWizardStepViewModel GetStep(Notification notification, NotificationContainer notificationContainer, object context);
    }
}
