// Stand-in for the Quirco MVVM framework: keeps the notifications shown to the user.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Common.Logging;
using Quirco.Common.Prism.Navigation;

namespace Quirco.Common.Mvvm.Notifications
{
    public class NotificationsManager
    {
        private static readonly ILog Log = LogManager.GetLogger<NotificationsManager>();

        public ObservableCollection<Notification> Notifications { get; } = new ObservableCollection<Notification>();

        public event EventHandler<Notification> NotificationShown;

        public Notification Show(NotificationLevel logLevel, string notificationTitle, string notificationMessage = null, string details = null, bool isSticky = false)
        {
            return new Notification(this, logLevel, notificationTitle, notificationMessage, isSticky, details).Show();
        }

        public void Show(Notification notification)
        {
            Log.Info($"{notification.Level}: {notification.Title} {notification.Message}");
            RunOnUi(() => Notifications.Add(notification));
            NotificationShown?.Invoke(this, notification);
        }

        private static void RunOnUi(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }
    }
}
