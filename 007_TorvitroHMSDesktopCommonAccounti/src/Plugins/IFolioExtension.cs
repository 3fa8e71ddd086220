namespace Torvitro.HMS.Desktop.Common.Accounting.Plugins
{
    /// <summary>
    /// An add-on to the folio screens, registered in the container by name.
    /// </summary>
    public interface IFolioExtension
    {
    }
}
