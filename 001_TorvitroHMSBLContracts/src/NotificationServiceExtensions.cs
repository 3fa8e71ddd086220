namespace Torvitro.HMS.BL.Contracts
{
    /// <summary>
    /// Extensions of the <see cref="INotificationService"/>
    /// </summary>
    public static class NotificationServiceExtensions
    {
        /// <summary>
        /// Subscribes to notifications of the specified type.
        /// </summary>
        /// <param name="notificationService">The notification service.</param>
        public static void Subscribe<T>(this INotificationService notificationService)
        {
            // The type's full name is the subscription key, so renaming or moving T changes what
            // is subscribed.
            notificationService.Subscribe(new[] {typeof (T).FullName});
        }

        public static void Subscribe(this INotificationService notificationService, params string[] eventTypeFullNames)
        {
            notificationService.Subscribe(eventTypeFullNames);
        }
    }
}
