namespace Torvitro.HMS.Desktop.Infrastructure.Files
{
    /// <summary>
    /// A view model that takes files added through an AddFileEvent and stores them with itself.
    /// </summary>
    public interface IFilesHolder
    {
    }
}
