namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Kind of visa.
    /// </summary>
    public enum VisaKind
    {
        Visa,
        ResidencePermit,
        TemporaryResidencePermit
    }
}
