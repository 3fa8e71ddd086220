using Torvitro.HMS.Desktop.Infrastructure.ExternalDevices;
using Quirco.Common.Mvvm.Notifications;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments
{
    /// <summary>
    /// What a payment processor gets from the screen that started the payment: the workstation
    /// devices, the notification area and a message line.
    /// </summary>
    public interface IPaymentProcessingContext
    {
        string Message { get; set; }

        CurrentWorkstation CurrentWorkstation { get; }

        NotificationsManager NotificationsManager { get; }
    }
}
