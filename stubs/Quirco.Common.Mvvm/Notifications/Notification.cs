// Stand-in for the Quirco MVVM framework: one message for the notification area.
// Declared in Quirco.Common.Prism.Navigation, the namespace its users import, so that files
// importing both Quirco.Common.Mvvm.Notifications and Quirco.Common.Infrastructure.Confirmations
// see only the confirmation Notification.
using System;
using Quirco.Common.Mvvm.Notifications;

namespace Quirco.Common.Prism.Navigation
{
    public class Notification
    {
        private readonly NotificationsManager _manager;

        public Notification(NotificationsManager manager, NotificationLevel level, string title, string message, bool isSticky = false, string details = null)
        {
            _manager = manager;
            Level = level;
            Title = title;
            Message = message;
            IsSticky = isSticky;
            Details = details;
            CreatedDate = DateTime.Now;
        }

        public NotificationLevel Level { get; }

        public string Title { get; }

        public string Message { get; }

        public string Details { get; }

        /// <summary>
        /// Sticky notifications stay until the user closes them.
        /// </summary>
        public bool IsSticky { get; }

        public DateTime CreatedDate { get; }

        public Notification Show()
        {
            _manager.Show(this);
            return this;
        }
    }
}
