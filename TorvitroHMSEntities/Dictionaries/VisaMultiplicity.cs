namespace Torvitro.HMS.Entities.Dictionaries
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
