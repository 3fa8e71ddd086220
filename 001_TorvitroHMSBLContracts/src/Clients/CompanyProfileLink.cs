/*
 * Exposes the shared string "anchorBills" as AnchorFolio; instances carry no state.
 */
namespace Torvitro.HMS.BL.Contracts.Clients
{
    public class CompanyProfileLink
    {
        public CompanyProfileLink() { }
        public static readonly string AnchorFolio = "anchorBills";
    }
}
