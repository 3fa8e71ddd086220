namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// How the transactions of an invoice are grouped into lines.
    /// </summary>
    public enum AutoGroupTransactionsType
    {
        NONE,
        CodeOnly,
        CodeAndName,
        CodeAndPrice,
        CodeAndNameAndPrice
    }
}
