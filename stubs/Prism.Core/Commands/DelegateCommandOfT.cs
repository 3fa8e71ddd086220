// Stand-in for Prism 6 (Prism.Commands): command with a typed parameter; a parameter of another
// type (for example null for a value type) counts as default(T).
using System;

namespace Prism.Commands
{
    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _executeMethod;
        private readonly Func<T, bool> _canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, o => true)
        {
        }

        /// <summary>
        /// This stub accepts any T, unlike Prism 6, which throws InvalidCastException here when T
        /// is a non-nullable value type.
        /// </summary>
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute(T parameter)
        {
            _executeMethod(parameter);
        }

        public bool CanExecute(T parameter)
        {
            return _canExecuteMethod(parameter);
        }

        protected override void ExecuteWith(object parameter)
        {
            Execute(parameter is T value ? value : default(T));
        }

        protected override bool CanExecuteWith(object parameter)
        {
            return CanExecute(parameter is T value ? value : default(T));
        }
    }
}
