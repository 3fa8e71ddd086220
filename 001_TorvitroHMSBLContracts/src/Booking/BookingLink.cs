/*
 * Anchor names for booking links, held as static readonly strings rather than compile-time
 * constants.
 */
namespace Torvitro.HMS.BL.Contracts.Booking
{
    public static class BookingLink
    {
        public static readonly string AnchorMain = "anchorMain";
        public static readonly string AnchorFolio = "anchorBills";
        public static readonly string AnchorFolioSplit = "anchorSplit";
    }
}
