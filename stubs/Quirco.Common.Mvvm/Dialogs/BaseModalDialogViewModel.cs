// Stand-in for the Quirco MVVM framework: base of modal dialog view models, with result buttons
// and the close command.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Prism.Commands;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Quirco.Common.Mvvm.Dialogs
{
    public abstract class BaseModalDialogViewModel<TResult> : ViewModel, IBaseModalDialogViewModel<TResult>
    {
        private string _title;
        private string _message;
        private TResult _result;
        private DelegateCommand<TResult> _cmdCloseDialog;

        protected BaseModalDialogViewModel(string title = null)
        {
            _title = title;
            MainCommands = new ObservableCollection<ICommand>();
        }

        [UiAspect]
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged();
            }
        }

        [UiAspect]
        public TResult Result
        {
            get { return _result; }
            protected set
            {
                _result = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<ICommand> MainCommands { get; }

        IEnumerable<ICommand> IBaseModalDialogViewModel.MainCommands => MainCommands;

        [UiAspect]
        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                OnPropertyChanged();
            }
        }

        public BaseModalDialogViewModel<TResult> WithMessage(string message)
        {
            Message = message;
            return this;
        }

        public event EventHandler CmdClosedExecuted;

        public DelegateCommand<TResult> CmdCloseDialog =>
            _cmdCloseDialog ?? (_cmdCloseDialog = new DelegateCommand<TResult>(CmdCloseDialogExecute, CmdCloseDialogCanExecute));

        /// <summary>
        /// Adds a button that closes the dialog with the given result; the result of the cancel
        /// button is also the result when the user closes the window.
        /// </summary>
        public NamedCommand WithButton(string caption, TResult result, CommandKind kind = CommandKind.Normal, bool isCancel = false, bool isDefault = false, bool isVisible = true)
        {
            var button = new NamedCommand(caption, new DelegateCommand(() => CmdCloseDialog.Execute(result), () => CmdCloseDialog.CanExecute(result)))
                .WithKind(kind)
                .WithDefaultFlag(isDefault);
            CmdCloseDialog.CanExecuteChanged += (s, e) => button.RaiseCanExecuteChanged();
            if (isCancel)
                _result = result;
            // A hidden button only gives the result of closing the window.
            if (isVisible)
                MainCommands.Add(button);
            return button;
        }

        public NamedCommand WithButton(string caption, CommandKind kind, bool isDefault = false, bool isCancel = false, TResult result = default(TResult))
        {
            return WithButton(caption, result, kind, isCancel, isDefault);
        }

        protected virtual bool CmdCloseDialogCanExecute(TResult result)
        {
            return true;
        }

        protected virtual void CmdCloseDialogExecute(TResult result)
        {
            Result = result;
            CmdClosedExecuted?.Invoke(this, EventArgs.Empty);
        }

        public override void InvalidateCommands()
        {
            base.InvalidateCommands();
            _cmdCloseDialog?.RaiseCanExecuteChanged();
        }
    }
}
