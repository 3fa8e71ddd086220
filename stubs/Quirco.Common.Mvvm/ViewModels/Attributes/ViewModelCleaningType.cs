// Stand-in for the Quirco MVVM framework: how a child view model is cleaned up with its parent.
namespace Quirco.Common.Mvvm.ViewModels.Attributes
{
    public enum ViewModelCleaningType
    {
        All,
        Tree,
        SubscriptionsOnly,
        OnorProcess,
        ManualOnly,
        Clear_Extended
    }
}
