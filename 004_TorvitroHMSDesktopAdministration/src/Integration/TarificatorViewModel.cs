/*
 * Shows and edits the rater integration settings, which are stored as key-value records. The load
 * operation fetches records by the key pattern "Tarificator.Settings.". OnModelUpdated then wraps
 * that list in a TarificatorModel, and FolioGenericNo, IsEnabled and TransactionCode read and
 * write through that wrapper. Saving sends the Model list back. A separate command asks the
 * infrastructure service to renew payments from the rater and then shows a notification.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Integration.Tarificator.Shared;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Prism.Commands;

namespace Torvitro.HMS.Desktop.AdministrationModule.Integration
{
	public class TarificatorViewModel : CardViewModel<List<KeyValueStorage>>
	{
		private readonly IInfrastructureServiceAsync _infrastructureService;
		private readonly NotificationsManager _notificationsManager;
		/// <summary>
		/// Null until OnModelUpdated runs. Until then the getters fall back to null or false, but
		/// the setters write through it and so need a loaded model first.
		/// </summary>
		private TarificatorModel _tarificatorModel;

		/// <summary>
		/// Created lazily by CmdUpdateTarificatorPayments and reused afterwards.
		/// </summary>
		private NamedCommand _cmdUpdateTarificatorPayments;

		public TarificatorViewModel(ITaskManager taskManager, IInfrastructureServiceAsync infrastructureService, IModalDialogService modalDialogService, DictionaryRegistry dictionaryRegistry, NotificationsManager notificationsManager)
			: base(taskManager, modalDialogService, true)
		{
			_infrastructureService = infrastructureService;
			// Assigned only here; TransactionCode resolves ids against this registry.
			Dictionaries = dictionaryRegistry;
			_notificationsManager = notificationsManager;
		}

		public string FolioGenericNo
		{
			get
			{
				return _tarificatorModel?.FolioGenericNo;
			}
			set
			{
				_tarificatorModel.FolioGenericNo = value;
				OnPropertyChanged(nameof(FolioGenericNo));
			}
		}

		public override string DisplayName
		{
			get { return "An integration with the rater"; }
		}

		public DictionaryRegistry Dictionaries { get; }

		public bool IsEnabled
		{
			// Returns false both before loading and when the loaded setting is off.
			get => _tarificatorModel != null && _tarificatorModel.IsEnabled;
			set
			{
				_tarificatorModel.IsEnabled = value;
				OnPropertyChanged(nameof(IsEnabled));
			}
		}

		public TransactionCodeViewModel TransactionCode
		{
			get
			{
				// Looks the stored id up in the TransactionCode dictionary. Before loading there
				// is no wrapper, so null is returned.
				if (_tarificatorModel != null)
					return Dictionaries.TransactionCode.Get(_tarificatorModel.TransactionCodeId);
				return null;
			}
			set
			{
				// Only the id is stored: choosing a code with Id 12 stores 12, and clearing the
				// choice stores null.
				if (value == null)
					_tarificatorModel.TransactionCodeId = null;
				else
					_tarificatorModel.TransactionCodeId = value.Id;
				OnPropertyChanged(nameof(TransactionCode));
			}
		}
		public NamedCommand CmdUpdateTarificatorPayments
		{
			get
			{
				// The ?? assignment builds the command on the first read and returns the same
				// instance on every later read.
				return _cmdUpdateTarificatorPayments ?? (_cmdUpdateTarificatorPayments =
								   new NamedCommand("Renew the payments from the rater",
										new DelegateCommand(CmdUpdateTarificatorPaymentsExecute))
								   .WithKind(CommandKind.AddNew));
			}
		}

		private void CmdUpdateTarificatorPaymentsExecute()
		{
			// UpdateTarificatorPaymentsAsync is called as the command executes. The lambda passed
			// to TaskManager.Execute shows the completed notification.
			TaskManager.Execute(
				new Operation("Renewing the payments from the rater", _infrastructureService.UpdateTarificatorPaymentsAsync()),
				() =>
				{

					_notificationsManager.Show(NotificationLevel.Completed, "Renewing the payments from the rater",
						   "The task for the renewing the payments from the rater is settled");

				});
		}

		protected override Operation<List<KeyValueStorage>> GetLoadOperation()
		{
			// Fetches every key-value record matched by the settings key pattern. This becomes
			// Model, which OnModelUpdated then wraps.
			return new Operation<List<KeyValueStorage>>("Downloading the parametres of rater", _infrastructureService.GetKeyValueByKeyLikeAsync("Tarificator.Settings."));
		}

		protected override Operation<List<KeyValueStorage>> GetSaveOperation(NotificationContainer container)
		{
			// Sends Model, the same list that OnModelUpdated passed to TarificatorModel.
			return new Operation<List<KeyValueStorage>>("Saving the parametres of rater", _infrastructureService.SaveKeyValuesAsync(Model));
		}

		protected override void OnModelUpdated()
		{
			// The base update runs first. The wrapper is then rebuilt from the current Model, so
			// the bound properties work on the newly loaded list.
			base.OnModelUpdated();
			_tarificatorModel = new TarificatorModel(Model);
		}
	}
}
