namespace Torvitro.HMS.BL.Contracts.Folio
{
    public enum FolioServiceConfirmationType : long
    {
        /// <summary>
        /// Backed by long; both codes sit in the 1000 range.
        /// </summary>
        WillSaveFolio = 1000L,
        WillSaveFolioForFiscalization = 1001L
    }
}
