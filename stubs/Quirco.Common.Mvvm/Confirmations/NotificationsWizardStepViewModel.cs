// Stand-in for the Quirco MVVM framework: one step of the confirmation wizard shown for a
// notification the server sent back; confirming marks the notification as reviewed.
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Quirco.Common.Mvvm.Confirmations
{
    public class NotificationsWizardStepViewModel : BaseModalDialogViewModel<bool?>
    {
        private readonly NotificationContainer _notificationContainer;
        private object _content;

        public NotificationsWizardStepViewModel()
            : this(null, null)
        {
        }

        public NotificationsWizardStepViewModel(Notification notification, NotificationContainer notificationContainer)
            : base(notification?.Title)
        {
            Notification = notification;
            Message = notification?.Message;
            _notificationContainer = notificationContainer;
            WithButton("Continue".Loc(), true, CommandKind.Primary, false, true);
            WithButton("CmdCancel".Loc(), false, CommandKind.Cancel, true);
        }

        public Notification Notification { get; }

        /// <summary>
        /// View model shown inside the step.
        /// </summary>
        public object Content
        {
            get { return _content; }
            set
            {
                _content = value;
                OnPropertyChanged();
            }
        }

        public virtual bool CanBePerformed => Notification != null;

        protected override void CmdCloseDialogExecute(bool? result)
        {
            if (result == true && Notification != null)
                _notificationContainer?.MarkAsReviewed(Notification);
            base.CmdCloseDialogExecute(result);
        }
    }
}
