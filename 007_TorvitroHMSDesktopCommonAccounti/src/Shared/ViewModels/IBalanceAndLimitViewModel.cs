namespace Torvitro.HMS.Desktop.Common.Accounting.Shared.ViewModels
{
    /// <summary>
    /// Something that shows a balance against a credit limit, such as a folio pocket.
    /// </summary>
    public interface IBalanceAndLimitViewModel
    {
    }
}
