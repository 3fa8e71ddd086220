using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Split.Share
{
    /// <summary>
    /// A night the reservation does not stay: no share and no price.
    /// </summary>
    public sealed class ShareEditorEmptyCell : IShareEditorCell
    {
        public Fraction PaymentsShareCoefficient => null;

        public MoneyViewModel StayPrice => null;

        public bool EarlyInLateOut => false;
    }
}
