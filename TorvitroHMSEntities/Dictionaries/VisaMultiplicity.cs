namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Number of entries a visa allows.
    /// </summary>
    public enum VisaMultiplicity
    {
        Single,
        Double,
        Multiple
    }
}
