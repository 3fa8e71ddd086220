namespace Torvitro.HMS.Desktop.AdministrationModule.Rate
{
    /// <summary>
    /// What the price matrix of a rate variant shows: the cell values or their formulas.
    /// </summary>
    public enum RateVariantMatrixPresentationMode
    {
        Values,
        Formulas
    }
}
