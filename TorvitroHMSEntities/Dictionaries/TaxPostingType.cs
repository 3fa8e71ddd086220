namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// How a tax transaction is posted.
    /// </summary>
    public enum TaxPostingType
    {
        AddAll
    }
}
