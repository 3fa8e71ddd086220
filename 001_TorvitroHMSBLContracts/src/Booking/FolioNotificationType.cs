/*
 * Long-valued codes for the two folio notification kinds, 1 and 2.
 */
namespace Torvitro.HMS.BL.Contracts.Booking
{
    public enum FolioNotificationType : long
    {
        NonZeroBalance = 1L,
        CheckFolioIsBalanced = 2L
    }
}
