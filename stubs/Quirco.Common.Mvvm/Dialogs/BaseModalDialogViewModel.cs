// Stand-in for the Quirco MVVM framework: base of modal dialog view models, with result buttons
// and the close command.
using System;
using System.Collections.ObjectModel;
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
        private TResult _cancelResult;
        private DelegateCommand<TResult> _cmdCloseDialog;

        protected BaseModalDialogViewModel(string title = null)
        {
            _title = title;
            MainCommands = new ObservableCollection<NamedCommand>();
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

        public ObservableCollection<NamedCommand> MainCommands { get; }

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

        public event EventHandler CloseRequested;

        public DelegateCommand<TResult> CmdCloseDialog =>
            _cmdCloseDialog ?? (_cmdCloseDialog = new DelegateCommand<TResult>(CmdCloseDialogExecute, CmdCloseDialogCanExecute));

        /// <summary>
        /// Adds a button that closes the dialog with the given result.
        /// </summary>
        public NamedCommand WithButton(string caption, TResult result, CommandKind kind, bool isCancel = false, bool isDefault = false)
        {
            var button = new NamedCommand(caption, new DelegateCommand(() => CmdCloseDialog.Execute(result), () => CmdCloseDialog.CanExecute(result)))
                .WithKind(kind)
                .WithDefaultFlag(isDefault);
            CmdCloseDialog.CanExecuteChanged += (s, e) => button.RaiseCanExecuteChanged();
            if (isCancel)
                _cancelResult = result;
            MainCommands.Add(button);
            return button;
        }

        protected virtual bool CmdCloseDialogCanExecute(TResult result)
        {
            return true;
        }

        protected virtual void CmdCloseDialogExecute(TResult result)
        {
            Result = result;
            CloseRequested?.Invoke(this, EventArgs.Empty);
        }

        public void CloseByUser()
        {
            Result = _cancelResult;
        }

        public override void InvalidateCommands()
        {
            base.InvalidateCommands();
            _cmdCloseDialog?.RaiseCanExecuteChanged();
        }
    }
}
