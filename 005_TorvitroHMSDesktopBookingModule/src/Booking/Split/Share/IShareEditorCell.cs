using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Split.Share
{
    /// <summary>
    /// One cell of the share grid: the share of a reservation in one night and the stay price it
    /// carries.
    /// </summary>
    public interface IShareEditorCell
    {
        Fraction PaymentsShareCoefficient { get; }

        MoneyViewModel StayPrice { get; }

        bool EarlyInLateOut { get; }
    }
}
