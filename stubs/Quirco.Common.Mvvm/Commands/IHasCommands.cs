// Stand-in for the Quirco MVVM framework: a view model offering commands for its tool bar.
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Quirco.Common.Mvvm.Commands
{
    public interface IHasCommands
    {
        ObservableCollection<ICommand> Commands { get; }
    }
}
