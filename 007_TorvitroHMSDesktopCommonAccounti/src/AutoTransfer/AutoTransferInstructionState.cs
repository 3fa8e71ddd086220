namespace Torvitro.HMS.Desktop.Common.Accounting.AutoTransfer
{
    /// <summary>
    /// Where an automatic transfer instruction stands against the property's current date.
    /// </summary>
    public enum AutoTransferInstructionState
    {
        Unknown,
        Planning,
        Executing,
        Finished,
        Canceled
    }
}
