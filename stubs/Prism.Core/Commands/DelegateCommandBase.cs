// Stand-in for Prism 6 (Prism.Commands): an ICommand run by delegates, with CanExecuteChanged
// raised on demand.
using System;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecuteWith(parameter);
        }

        void ICommand.Execute(object parameter)
        {
            ExecuteWith(parameter);
        }

        protected abstract bool CanExecuteWith(object parameter);

        protected abstract void ExecuteWith(object parameter);

        public void RaiseCanExecuteChanged()
        {
            OnCanExecuteChanged();
        }

        protected virtual void OnCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
