// Stand-in for the Quirco framework (Quirco.Common): a command that carries its caption.
using System.Windows.Input;

namespace Quirco.Common.Infrastructure.Dialogs
{
    public interface INamedCommand : ICommand
    {
        string Name { get; }
    }
}
