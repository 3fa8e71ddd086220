/*
 * Shows a searchable list of invoice blanks (document forms) fetched from the administration
 * service using the current filter model, and wraps each one in an InvoiceBlankViewModel. Commands
 * act on the user's selection: marking blanks as defective, toggling the reserve flag, and
 * deleting them. The status commands only change the item view models in memory. Those changes
 * reach the service when SaveTask sends the changed models. Adding blanks goes through a modal
 * dialog, and its callback inserts the new blanks and then refreshes the list.
 */
using Quirco.Common.Infrastructure.Operations;

namespace Torvitro.HMS.Desktop.AdministrationModule.InvoiceBlanks
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Windows.Input;
	using Torvitro.HMS.BL.Contracts.Async;
	using Torvitro.HMS.BL.Contracts.Invoice;
	using Torvitro.HMS.Desktop.Infrastructure;
	using Torvitro.HMS.Desktop.Infrastructure.Configuration;
	using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
	using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
	using Torvitro.HMS.Entities;
	using Torvitro.HMS.Entities.Security;
	using Torvitro.HMS.Shared;
	using Prism.Commands;
	using Quirco.Common.Entities;
	using Quirco.Common.Entities.Permissions;
	using Quirco.Common.Infrastructure.Confirmations;
	using Quirco.Common.Infrastructure.Security;
	using Quirco.Common.Mvvm.Commands;
	using Quirco.Common.Mvvm.Operations;
	using Quirco.Common.Mvvm.ViewModels;
	using Quirco.Common.Prism.Navigation;
	using Torvitro.HMS.Entities.Dictionaries;
	using Quirco.Common.Mvvm.Dialogs;
	using Quirco.SimpleLocalizer;

	public class InvoiceBlankListViewModel :
		SearchableListViewModelCollection<InvoiceBlankViewModel, InvoiceBlank, InvoiceBlankFilterViewModel>
	{
		private readonly IAdministrationServiceAsync _administrationService;

		public InvoiceBlankListViewModel(IAdministrationServiceAsync administrationService, ViewModelContext context)
			: base(context, new InvoiceBlankFilterViewModel(context), false)
		{
			_administrationService = administrationService;
		}

		protected override InvoiceBlankViewModel BuildViewModel(InvoiceBlank model)
		{
			return new InvoiceBlankViewModel(Context, model);
		}

		protected override InvoiceBlank CreateModel()
		{
			return new InvoiceBlank();
		}

		protected override Operation<List<InvoiceBlank>> GetAllTask()
		{
			return new Operation<List<InvoiceBlank>>(SimpleLocalizerMixin.Loc("Load document templates"),
				_administrationService.GetInvoiceBlanksAsync(Filter.Model), false);
		}

		public override ObservableCollection<ICommand> InitializeCommands(ObservableCollection<ICommand> commands)
		{
			var result = base.InitializeCommands(commands);
			// The two status commands are appended after whatever the base class puts in the list,
			// so they appear after the standard commands.
			result.Add(CmdMarkAsCorrupt);
			result.Add(CmdMarkAsReserved);
			return result;
		}

		/// <summary>
		/// Returns the same Commands collection under a second name, not a separate copy.
		/// </summary>
		public ObservableCollection<ICommand> MainCommands
		{
			get { return Commands; }
		}

		protected override void CmdAddCommandExecute()
		{
			// Nothing is inserted yet. AddNewInvoiceBlanks runs only when the dialog calls it
			// back, and it receives the dialog itself plus the dialog's exception handler.
			var dialog = new InvoiceNewBlankViewModel(Context, AddNewInvoiceBlanks);
			Context.ModalDialogService.ShowDialog(dialog);
		}

		private void AddNewInvoiceBlanks(InvoiceNewBlankViewModel dialog, Func<Exception, bool> exceptionHandler)
		{
			// On success the dialog is closed and the list is refreshed so the newly inserted
			// blanks appear. Failures go to the exceptionHandler supplied by the dialog rather
			// than being handled here.
			var manager = new NotifyableOperationsManager(Context.TaskManager, Context.ModalDialogService, null);
			manager.ExecuteConfirmableOperation(
				nc => new Operation(SimpleLocalizerMixin.Loc("Add the form of the document"),
					_administrationService.InsertNewBlanksAsync(dialog.DataContext.Model), true),
				() =>
				{
					dialog.Close();
					Refresh(true);
				}
				, exceptionHandler);
		}

		/// <summary>
		/// The selection collection is created lazily on first access. Its CollectionChanged
		/// handler re-evaluates the CanExecute state of the selection-dependent commands, so they
		/// become enabled as soon as an item is selected and disabled when the selection empties.
		/// </summary>
		private ObservableCollection<InvoiceBlankViewModel> _selectedInvoiceBlanks;
		public ObservableCollection<InvoiceBlankViewModel> SelectedInvoiceBlanks
		{
			get
			{
				if (_selectedInvoiceBlanks == null)
				{
					_selectedInvoiceBlanks = new ObservableCollection<InvoiceBlankViewModel>();
					_selectedInvoiceBlanks.CollectionChanged += (sender, args) => { InvalidateCommands(); };
				}
				return _selectedInvoiceBlanks;
			}
		}

		/// <summary>
		/// Prism DelegateCommand does not requery CanExecute by itself, so every
		/// selection-dependent command has to be listed here. A new command left out of this list
		/// would keep a stale enabled state.
		/// </summary>
		private void InvalidateCommands()
		{
			CmdMarkAsCorrupt.RaiseCanExecuteChanged();
			CmdMarkAsReserved.RaiseCanExecuteChanged();
			CmdDelete.RaiseCanExecuteChanged();
		}

		private NamedCommand _cmdMarkAsCorrupt;
		public NamedCommand CmdMarkAsCorrupt
		{
			get
			{
				return _cmdMarkAsCorrupt ?? (_cmdMarkAsCorrupt =
					new NamedCommand(SimpleLocalizerMixin.Loc("Mark as tainted"),
						new DelegateCommand(CmdMarkAsCorruptExecute, CmdMarkAsCorruptCanExecute)));
			}
		}

		private NamedCommand _cmdMarkAsReserved;
		public NamedCommand CmdMarkAsReserved
		{
			get
			{
				return _cmdMarkAsReserved ?? (_cmdMarkAsReserved =
					new NamedCommand(SimpleLocalizerMixin.Loc("Put/delete the reserve flag"),
						new DelegateCommand(CmdMarkAsReservedExecute, CmdMarkAsReservedCanExecute))
						.WithToolTip(SimpleLocalizerMixin.Loc("The forms in the condition of reserve will not be appinted by the system automatically. But you can choose them by hands")));
			}
		}

		/// <summary>
		/// Like the delete and mark-as-defective checks, this only requires a non-empty selection.
		/// </summary>
		private bool CmdMarkAsReservedCanExecute()
		{
			return SelectedInvoiceBlanks.Any();
		}

		private void CmdMarkAsReservedExecute()
		{
			// Each selected blank toggles independently: Reserved becomes New, New becomes
			// Reserved, and any other status is left unchanged. For example, a selection of
			// Reserved, New and Defective ends as New, Reserved and Defective. Each assignment
			// goes through the item's Status setter, which calls Model.SetStatus.
			foreach (var invoiceBlank in SelectedInvoiceBlanks)
			{
				if (invoiceBlank.Status == (string)(EntityEnum<InvoiceBlankStatus>)InvoiceBlankStatus.Reserved)
				{
					invoiceBlank.Status = (string)(EntityEnum<InvoiceBlankStatus>)InvoiceBlankStatus.New;
				}
				else if (invoiceBlank.Status == (string)(EntityEnum<InvoiceBlankStatus>)InvoiceBlankStatus.New)
				{
					invoiceBlank.Status = (string)(EntityEnum<InvoiceBlankStatus>)InvoiceBlankStatus.Reserved;
				}
			}
		}

		private NamedCommand _cmdDelete;
		public NamedCommand CmdDelete
		{
			get { return _cmdDelete ?? (_cmdDelete = new NamedCommand(SimpleLocalizerMixin.Loc("Delete"), new DelegateCommand(CmdDeleteExecute, CmdDeleteCanExecute))); }
		}

		public bool CanChangeStatus
		{
			// The permission is checked anew with a null argument on every read; the result is not
			// cached.
			get { return TorvitroPermission.Administration_InvoiceBlank_ChangeStatus.IsPermissionAllowed(null); }
		}

		private bool CmdDeleteCanExecute()
		{
			return SelectedInvoiceBlanks.Any();
		}

		private void CmdDeleteExecute()
		{
			// The selection is copied first so that the loop is not disturbed if deleting an item
			// changes SelectedInvoiceBlanks during enumeration.
			foreach (var template in new List<InvoiceBlankViewModel>(SelectedInvoiceBlanks))
			{
				CmdDeleteItem.Execute(template);
			}
		}

		private bool CmdMarkAsCorruptCanExecute()
		{
			return SelectedInvoiceBlanks.Any();
		}

		private void CmdMarkAsCorruptExecute()
		{
			// Every selected blank is set to Defective whatever its current status, including
			// reserved ones. Items that are already Defective are skipped by the setter's equality
			// check.
			foreach (var invoiceBlank in SelectedInvoiceBlanks)
			{
				invoiceBlank.Status = (string)(EntityEnum<InvoiceBlankStatus>)InvoiceBlankStatus.Defective;
			}
		}

		protected override Operation<List<InvoiceBlank>> SaveTask()
		{
			// Only the models returned by GetChangedModels are sent, so the status edits made by
			// the commands above are persisted only through this save.
			return new Operation<List<InvoiceBlank>>(SimpleLocalizerMixin.Loc("Savinmg the forms of the documents"),
				_administrationService.SaveInvoiceBlanksAsync(GetChangedModels()), false);
		}
	}
}
