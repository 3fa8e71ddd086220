namespace Torvitro.HMS.Desktop.Common.Accounting.AutoTransfer
{
    /// <summary>
    /// Marks a folio whose balance forecast includes the transactions of its auto-transfer rules.
    /// </summary>
    public interface IFolioWithAutoTransferViewModel
    {
    }
}
