namespace Torvitro.HMS.Desktop.Common.Booking
{
    /// <summary>
    /// A reservation whose booked room type and room may differ from the ones it actually occupies
    /// (relocation), as shown by the allocation views.
    /// </summary>
    public interface IHasAllocationInfo
    {
    }
}
