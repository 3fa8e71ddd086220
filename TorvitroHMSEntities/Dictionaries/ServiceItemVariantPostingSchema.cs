namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// When the transaction of a service is posted.
    /// </summary>
    public enum ServiceItemVariantPostingSchema
    {
        None,
        BackDated,
        Permanent
    }
}
