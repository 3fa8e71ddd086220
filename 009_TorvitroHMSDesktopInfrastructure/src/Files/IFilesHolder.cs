using Torvitro.HMS.Desktop.Infrastructure.Events;
using File = Torvitro.HMS.BL.Contracts.FileStorage.File;

namespace Torvitro.HMS.Desktop.Infrastructure.Files
{
    /// <summary>
    /// A view model that takes files added through an AddFileEvent and stores them with itself.
    /// </summary>
    public interface IFilesHolder
    {
        /// <summary>
        /// Whether this holder takes the files of the event.
        /// </summary>
        bool CanAcceptSaveFileEvent(AddFileEventArgs @event);

        /// <summary>
        /// Gives the files as they are to be stored (for example renamed).
        /// </summary>
        File[] BeforeSave(File[] files);
    }
}
