/*
 * Base for modal folio dialogs that collect a data context and pass it to an apply delegate when
 * OK is pressed. OK disables itself while the apply runs. ResumeDialog re-enables it when the
 * delegate returns false or reports an exception through OnFailed, which then defers to the
 * subclass's OnApplyException. Cancel and Close only raise CmdClosedExecuted and leave the actual
 * closing to subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using Prism.Commands;

using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public abstract class FolioDialogOperationViewModel<TDataContext> : ContextAwareViewModel<int>, IBaseModalDialogViewModel
    {
        public FolioViewModel Folio { get; }

        public abstract string Title { get; }

        private TDataContext _dataContext;

        /// <summary>
        /// Receives the dialog, its data context and a failure callback; a false return makes the
        /// dialog re-enable OK.
        /// </summary>
        private readonly Func<FolioDialogOperationViewModel<TDataContext>, TDataContext, Func<Exception, bool>, bool>
             _applyAction;

        public TDataContext DataContext
        {
            get { return _dataContext; }
            protected set
            {
                _dataContext = value;
                OnPropertyChanged(nameof(DataContext));
            }
        }

        protected FolioDialogOperationViewModel(FolioViewModel folio, TDataContext dataContext, Func<FolioDialogOperationViewModel<TDataContext>, TDataContext, Func<Exception, bool>, bool> applyAction) : base(folio.Context)
        {
            Folio = folio;
            _applyAction = applyAction;
            _dataContext = dataContext;
        }

        protected abstract bool OnApplyException(Exception e);
 
        public event EventHandler CmdClosedExecuted;

        private ICommand _cmdClose;
        public ICommand CmdClose
        {
            get
            {
                return _cmdClose ?? (_cmdClose = new NamedCommand
                    ("CmdCancel".Loc(), new DelegateCommand(CmdCloseExecute)));
            }
        }

        private void CmdCloseExecute()
        {
            CmdClosedExecuted?.Invoke(this, EventArgs.Empty);
        }

        protected virtual string GetSaveCommandName()
        {
            return "Add new".Loc();
        }

        private NamedCommand _cmdOk;
        /// <summary>
        /// The caption is read from GetSaveCommandName only on first access and then cached, so an
        /// override must return its final text by then.
        /// </summary>
        public NamedCommand CmdOk => _cmdOk ?? (_cmdOk = new NamedCommand(GetSaveCommandName(), new DelegateCommand(CmdOkExecute, CmdOkCanExecute)).WithKind(CommandKind.Confirmation));

        private bool _isClosing;

        protected virtual bool CmdOkCanExecute()
        {
            return !_isClosing;
        }

        protected virtual void CmdOkExecute()
        {
            if (_isClosing)
            {
                return;
            }
            // The flag is set and OK is disabled before the delegate runs, so a second click
            // during a slow apply is stopped by the guard above.
            _isClosing = true;
            CmdOk.RaiseCanExecuteChanged();
            if (!_applyAction(this, DataContext, OnFailed))
            {
                ResumeDialog();
            }
        }

        protected bool OnFailed(Exception arg)
        {
            ResumeDialog();
            // OK is re-enabled first, and then the subclass decides the returned bool from the
            // exception.
            return OnApplyException(arg);
        }

        public void ResumeDialog()
        {
            _isClosing = false;
            CmdOk.RaiseCanExecuteChanged();
        }

        public void Close()
        {
            CmdCloseExecute();
        }

        private IEnumerable<ICommand> _mainCommands;
        /// <summary>
        /// Built once and cached as an array, so BuildCommands overrides run a single time and
        /// yield OK before Cancel.
        /// </summary>
        public IEnumerable<ICommand> MainCommands => _mainCommands ?? (_mainCommands = BuildCommands().ToArray());

        protected virtual IEnumerable<ICommand> BuildCommands()
        {
            yield return CmdOk;
            yield return CmdClose;
        }
    }
}
