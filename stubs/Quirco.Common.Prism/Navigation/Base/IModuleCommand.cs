// Stand-in for the Quirco Prism extensions: a command shown in a module's main command bar.
using System.Windows.Input;

namespace Quirco.Common.Prism.Navigation.Base
{
    public interface IModuleCommand : ICommand
    {
    }
}
