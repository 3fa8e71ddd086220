// Stand-in for the Quirco MVVM framework: how a modal dialog is laid out.
namespace Quirco.Common.Mvvm.Dialogs
{
    public enum DialogDisplayMode
    {
        Normal
    }
}
