namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// How a printable form is produced. Listed by the desktop's dictionaries; no member is named
    /// anywhere in the code.
    /// </summary>
    public enum PrintableFormGenerationMode
    {
    }
}
