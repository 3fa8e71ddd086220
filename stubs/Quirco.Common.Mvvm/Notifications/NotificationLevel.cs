// Stand-in for the Quirco MVVM framework: importance of a notification shown to the user.
namespace Quirco.Common.Mvvm.Notifications
{
    public enum NotificationLevel
    {
        Normal,
        Info,
        Information,
        Success,
        Completed,
        ProcessStart,
        Warn,
        Warning,
        Error,
        Critical,
        Emergency,
        Error_Red = Error
    }
}
