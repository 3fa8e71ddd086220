// Stand-in for the Quirco MVVM framework: answer of a yes/no/cancel question.
namespace Quirco.Common.Mvvm.Dialogs
{
    public enum CancellableConfirmResult
    {
        Cancel,
        Yes,
        No,
        // The second button's answer, by the names its callers use.
        NotOk = No,
        Confirm = No
    }
}
