// Stand-in for the Quirco MVVM framework: a modal dialog view model with a typed result.
namespace Quirco.Common.Mvvm.Dialogs
{
    public interface IBaseModalDialogViewModel<out TResult> : IBaseModalDialogViewModel
    {
        TResult Result { get; }
    }
}
