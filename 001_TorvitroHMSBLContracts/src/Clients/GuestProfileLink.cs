/*
 * Static holder of the string "anchorBills", exposed as AnchorFolio.
 */
namespace Torvitro.HMS.BL.Contracts.Clients
{
    public static class GuestProfileLink
    {
        public static readonly string AnchorFolio = "anchorBills";
    }
}
