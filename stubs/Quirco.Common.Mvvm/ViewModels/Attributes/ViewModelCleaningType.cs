// Stand-in for the Quirco MVVM framework: how a child view model is cleaned up with its parent.
// A [ChildViewModel] that names none has the default 0, no member: it is not reset.
namespace Quirco.Common.Mvvm.ViewModels.Attributes
{
    public enum ViewModelCleaningType
    {
        All = 1,
        Tree,
        SubscriptionsOnly,
        OnorProcess,
        ManualOnly,
        Clear_Extended
    }
}
