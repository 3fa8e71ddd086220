// Stand-in for the Quirco MVVM framework: a view model that tracks unsaved changes (HasChanges),
// the base of the model-wrapping view models.
namespace Quirco.Common.Mvvm.ViewModels
{
    public abstract class TrackedViewModel : ViewModel
    {
    }
}
