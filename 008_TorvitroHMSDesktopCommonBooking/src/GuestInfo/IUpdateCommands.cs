namespace Torvitro.HMS.Desktop.Common.Booking.GuestInfo
{
    /// <summary>
    /// A form whose commands depend on the state of its parts; the parts call UpdateCommands when
    /// they change.
    /// </summary>
    public interface IUpdateCommands
    {
        void UpdateCommands();
    }
}
