namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
    /// <summary>
    /// A dialog that posts charges and can ask for a payment right after ("post and pay").
    /// </summary>
    public interface IPostDialog
    {
        bool PayImmediately { get; }
    }
}
