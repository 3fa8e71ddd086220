// Stand-in for the Quirco MVVM framework: how a list view model tracks changes and errors of
// its items around loads and saves.
using Quirco.Common.Mvvm.ViewModels;

namespace Quirco.Common.Mvvm.Collections
{
    public interface ITrackingListBehaviour : IChangesAware, IErrorsAware
    {
        void OnBeforeDataLoaded();

        void OnAfterDataLoaded();

        void OnAfterSaveSuccess();

        void SetupChangeTracker(bool hasChanges, bool hasErrors, bool subscribeToEvents = true);
    }
}
