// Stand-in for the Quirco MVVM framework: shows dialog view models modally.
namespace Quirco.Common.Mvvm.Dialogs
{
    public interface IModalDialogService
    {
        /// <summary>
        /// Shows the dialog and returns its result once it is closed.
        /// </summary>
        TResult ShowDialog<TResult>(IBaseModalDialogViewModel<TResult> dialog);

        /// <summary>
        /// Shows a dialog that gives no result and returns once it is closed.
        /// </summary>
        void ShowDialog(IBaseModalDialogViewModel dialog);
    }
}
