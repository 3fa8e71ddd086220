// Stand-in for the Quirco MVVM framework: placeholder that shows as a separator among commands.
using System;
using System.Windows.Input;

namespace Quirco.Common.Mvvm.Commands
{
    public class SeparatorCommand : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return false;
        }

        public void Execute(object parameter)
        {
        }
    }
}
