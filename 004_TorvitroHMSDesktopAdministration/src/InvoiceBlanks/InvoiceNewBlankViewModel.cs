/*
 * Runs the modal dialog for adding invoice blanks: it owns an InvoiceNewBlanksRequestViewModel
 * that the form edits, and its OK command hands itself and a failure callback to the apply action
 * supplied by the caller. The _isRunning flag disables OK while an apply is pending and is cleared
 * only through that failure callback. A validation fault reloads the form from the request
 * returned by the service and shows an error notification; any other exception goes to the
 * context's handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Prism.Commands;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.InvoiceBlanks
{
	public sealed class InvoiceNewBlankViewModel : ContextAwareViewModel<int>, IBaseModalDialogViewModel
	{
		/// <summary>
		/// Receives this dialog and a callback to call with any exception; the callback's result
		/// says whether the exception was handled.
		/// </summary>
		private readonly Action<InvoiceNewBlankViewModel, Func<Exception, bool>> _applyAction;

		private readonly InvoiceNewBlanksRequestViewModel _dataContext;
		public InvoiceNewBlanksRequestViewModel DataContext => _dataContext;

		private ICommand _cmdOk;
		private bool _isRunning;

		public InvoiceNewBlankViewModel(ViewModelContext context, Action<InvoiceNewBlankViewModel, Func<Exception, bool>> applyAction)
			: base(context)
		{
			_applyAction = applyAction;
			_dataContext = new InvoiceNewBlanksRequestViewModel(context, new InvoiceNewBlanksRequest());
		}

		public string Title => "Adding the forms".Loc();

		public ICommand CmdOk
		{
			get
			{
				// Built once and cached, so bound controls keep the same command instance.
				return _cmdOk ?? (_cmdOk = new NamedCommand("Add new".Loc(), new DelegateCommand(CmdOkExecute, CmdOkCanExecute)).WithKind(CommandKind.Save));
			}
		}

		private bool CmdOkCanExecute()
		{
			return !_isRunning;
		}

		private void CmdOkExecute()
		{
			_isRunning = true;

			_applyAction(this, OnFailed);
		}

		private bool OnFailed(Exception arg)
		{
			// Clearing the flag re-enables OK so the user can retry after a failure.
			_isRunning = false;

			return OnApplyException(arg);
		}

		public void Close()
		{
			this.CmdCloseExecute();
		}

		private IEnumerable<ICommand> _mainCommands;
		/// <summary>
		/// OK comes before Cancel in the dialog's button list.
		/// </summary>
		public IEnumerable<ICommand> MainCommands => _mainCommands ?? (_mainCommands = new[] { CmdOk, CmdClose });

		private bool OnApplyException(Exception arg)
		{
			var fault = arg as FaultException<ValidationFault<InvoiceNewBlanksRequest>>;

			if (fault != null)
			{
				// Replaces the form model with the first entity in the fault detail; First throws
				// if the detail carries none.
				this.DataContext.UpdateModel(fault.Detail.Entities.First());
				Context.NotificationsManager.Show(NotificationLevel.Error, "Add the form of the document".Loc(), fault.Message);

				return true;
			}

			return Context.ExceptionHandler(arg);
		}

		public event EventHandler CmdClosedExecuted;
		private ICommand _cmdClose;

		public ICommand CmdClose => _cmdClose ?? (_cmdClose = new NamedCommand("Cancel".Loc(), new DelegateCommand(this.CmdCloseExecute)));

		private void CmdCloseExecute()
		{
			if (CmdClosedExecuted != null)
				CmdClosedExecuted(this, new EventArgs());
		}
	}
}
