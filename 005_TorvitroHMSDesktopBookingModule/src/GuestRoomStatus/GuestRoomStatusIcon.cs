namespace Torvitro.HMS.Desktop.BookingModule.GuestRoomStatus
{
    /// <summary>
    /// Icon font glyphs of the front desk commands.
    /// </summary>
    public enum GuestRoomStatusIcon
    {
        Refresh = 0xF021
    }
}
