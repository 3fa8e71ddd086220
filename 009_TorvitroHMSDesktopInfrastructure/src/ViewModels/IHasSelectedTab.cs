namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    /// <summary>
    /// A card with tabs: the index of the tab shown.
    /// </summary>
    public interface IHasSelectedTab
    {
    }
}
