/*
 * Drives the night audit card. It loads the property's last audit log, shows a text summary of it
 * and runs either a fresh audit or a repeat one through the async property service. Reading
 * CmdRunAudit for the first time creates the command and calls RefreshAuditStatus. That call's
 * callback, OnLastAuditInfoLoaded, sets LastAuditLog, which is what lets the command run.
 * Pre-audit check results come either from CmdRunPreAuditChecks or from a fault raised when a run
 * is rejected, and they fill PreAuditCheckResults. _isRunning blocks overlapping runs and is
 * cleared in both the success and the failure callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.BL.Contracts.Shared;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Prism.Commands;
using Prism.Events;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;
using Torvitro.HMS.BL.Contracts.Audit;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Quirco.Common.Mvvm.Notifications;

namespace Torvitro.HMS.Desktop.PropertyModule.NightAudit
{
	public class NightAuditViewModel : CardViewModel<object>
	{
		private readonly ViewModelContext _context;
		private readonly IPropertyServiceAsync _propertyService;

		public NightAuditViewModel(ViewModelContext context, IPropertyServiceAsync propertyService) : base(context.TaskManager, context.ModalDialogService, false)
		{
			_context = context;
			_propertyService = propertyService;
			// The card model is the shared static _root object. The audit data itself is fetched
			// separately by RefreshAuditStatus.
			UpdateModel(_root);
		}

		public DictionaryRegistry Dictionaries => _context.Dictionaries;

		public override string DisplayName
		{
			get { return "Night audit".Loc(); }
		}

		[UiAspect]
		public string LastAuditInfoString
		{
			get { return _lastAuditInfoString; }
			set
			{
				_lastAuditInfoString = value;
				OnPropertyChanged("LastAuditInfoString");
			}
		}

		[UiAspect]
		public PropertyAuditLogViewModel LastAuditLog
		{
			get { return _lastLog; }
			set
			{
				_lastLog = value;
				OnPropertyChanged("LastAuditLog");
			}
		}

		/// <summary>
		/// Created lazily on first read and then reused, sharing this view model's context and
		/// property service.
		/// </summary>
		public HotelAuditJournalViewModel AuditJournal => _auditJournal ?? (_auditJournal = new HotelAuditJournalViewModel(_context, _propertyService));

		private HotelAuditJournalViewModel _auditJournal;
		private string _lastAuditInfoString;
		private PropertyAuditLogViewModel _lastLog;

		/// <summary>
		/// Callback for RefreshAuditStatus. It wraps the loaded log, rebuilds the summary text and
		/// points the journal at the log's hotel date.
		/// </summary>
		private void OnLastAuditInfoLoaded(PropertyAuditLog auditInfo)
		{
			LastAuditLog = new PropertyAuditLogViewModel(_context, auditInfo);
			LastAuditInfoString = GetAuditInfoString(LastAuditLog);

			AuditJournal.SuspendUpdates(true);
			// Only an Ok result switches to tab 1 with the journal filtered to errors. For any
			// other status the tab and the filter keep their current values.
			if (LastAuditLog.AuditStatus == PropertyAuditStatus.Ok)
			{
				AuditTab = 1;
				AuditJournal.ShowErrorsOnly = true;
			}
			AuditJournal.SuspendUpdates(false);
			AuditJournal.AuditDate = LastAuditLog.HotelDate;
			UpdateAuditCommandTitle();
			// LastAuditLog is now non-null, so can-execute is re-evaluated and may enable the run
			// button.
			CmdRunAudit.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Builds up to three lines: who ran the audit and when (only if User is set), the attempt
		/// number with its status, and a warning. The warning is added for every status other than
		/// Complete, Ok included.
		/// </summary>
		private static string GetAuditInfoString(PropertyAuditLogViewModel auditInfo)
		{
			StringBuilder sb = new StringBuilder();

			if (auditInfo.User != null)
			{
				sb.AppendLine(string.Format("Audit was done: {0}, by the user {1} ({2})".Loc(), auditInfo.LogDate, auditInfo.User.Login, auditInfo.User.LastNameWithInitials));
			}

			sb.AppendLine(string.Format("Attempt # {0}, status {1}".Loc(), auditInfo.AttemptNo, auditInfo.AuditStatus));

			if (auditInfo.AuditStatus != PropertyAuditStatus.Complete)
			{
				sb.AppendLine("The previous audit wasn't finished, correct the errors and try again".Loc());
			}

			return sb.ToString();
		}

		protected override Operation<object> GetLoadOperation()
		{
			return null;
		}

		public NamedCommand CmdRunAudit
		{
			get
			{
				// The first access both creates the command and starts loading the last audit log.
				if (_cmdRunAudit == null)
				{
					_cmdRunAudit = new NamedCommand("Start night audit".Loc(), new DelegateCommand(CmdRunAuditExecute, CmdRunAuditCanExecute)) { CommandKind = CommandKind.Primary };
					RefreshAuditStatus();
				}
				return _cmdRunAudit;
			}
		}

		/// <summary>
		/// Stays false while a run is in progress or before any log has loaded. Among the checks,
		/// only those with a severity other than None that also need confirmation count, and all of
		/// them must be confirmed. For example, two such checks with one confirmed give false, and
		/// an empty filtered set gives true because Aggregate starts from true.
		/// </summary>
		private bool CmdRunAuditCanExecute()
		{
			if (_isRunning || LastAuditLog == null)
			{
				return false;
			}

			if (PreAuditCheckResults != null)
			{
				return PreAuditCheckResults.Where(x => x.SeverityLevel != AuditCheckSeverityLevel.None).Where(checkResult => checkResult.NeedsConfirmation).Aggregate(true, (current, checkResult) => current & checkResult.HasConfirmed);
			}

			return true;
		}

		private NamedCommand _cmdRunAudit;
		private bool _isRunning;

		private void RefreshAuditStatus()
		{
			// Fetches the last audit log for the current property, with OnLastAuditInfoLoaded as
			// the success callback.
			_context.TaskManager.Execute(new Operation<PropertyAuditLog>("Last Night Audit informatioin".Loc(), _propertyService.GetLastAuditLogAsync(_context.SecurityContext.CurrentPropertyId), true), OnLastAuditInfoLoaded);
		}

		public string Tags
		{
			// Always returns null.
			get { return null; }
		}

		private void UpdateAuditCommandTitle()
		{
			if (LastAuditLog == null)
				return;

			// Any status other than Complete labels the command "Repeat night audit"; Complete
			// labels it "Start night audit".
			CmdRunAudit.Name = LastAuditLog.AuditStatus != PropertyAuditStatus.Complete ? "Repeat night audit".Loc() : "Start night audit".Loc();
		}

		private void CmdRunAuditExecute()
		{
			if (_isRunning)
			{
				_context.NotificationsManager.Show(NotificationLevel.Error, "Audit is already running".Loc());
				return;
			}

			// The flag is set before RaiseCanExecuteChanged so the button turns disabled as soon
			// as the run starts.
			_isRunning = true;

			CmdRunAudit.RaiseCanExecuteChanged();
			_context.TaskManager.Execute(GetRunAuditTask(), OnRunAuditSuccess, OnRunAuditFailure);
			UpdateAuditCommandTitle();
		}

		[UiAspect]
		public int AuditTab
		{
			get { return _auditTab; }
			set
			{
				_auditTab = value;
				OnPropertyChanged("AuditTab");
			}
		}

		private int _auditTab;
		private NamedCommand _cmdRunPreAuditChecks;
		private List<PreAuditCheckResultViewModel> _preAuditCheckResults;

		/// <summary>
		/// A fault carrying a list of PreAuditCheckResult means the run was stopped by the checks.
		/// Those results are shown for confirmation, and the current property is neither
		/// republished nor reloaded.
		/// </summary>
		private bool OnRunAuditFailure(Exception arg)
		{
#pragma warning disable CS0618 // Тип или член устарел
			_isRunning = false;
			CmdRunAudit.RaiseCanExecuteChanged();

			var preAuditException = arg as System.ServiceModel.FaultException<List<PreAuditCheckResult>>;
			if (preAuditException != null)
			{
				_context.NotificationsManager.Show(NotificationLevel.Warning, "Night audit".Loc(), "Check warinings before start".Loc());
				PopulatePreAuditCheckResults(preAuditException.Detail);
			}
			else
			{
				// Uses the KnownFault message when the fault is of that type and the full
				// exception text otherwise. It then republishes the current property id and
				// reloads the audit status.
				var faultMessage = (arg as System.ServiceModel.FaultException<Quirco.Common.Infrastructure.Faults.KnownFault>)?.Message ?? arg.ToString();
				_context.NotificationsManager.Show(NotificationLevel.Error, "Problems detected during night audit".Loc(), faultMessage);
				_context.EventAggregator.GetEvent<CurrentPropertyChanged>().Publish(_context.SecurityContext.CurrentPropertyId);
				RefreshAuditStatus();
			}
			return true;
#pragma warning restore CS0618 // Тип или член устарел
		}

		private void OnRunAuditSuccess(NightAuditResult obj)
		{
			_isRunning = false;
			CmdRunAudit.RaiseCanExecuteChanged();

			// A result other than Success only raises an error notification. The property event,
			// the confirmation reset and the refresh still run.
			if (obj.AuditRunStatus != AuditRunStatus.Success)
			{
#pragma warning disable CS0618 // Тип или член устарел
				_context.NotificationsManager.Show(NotificationLevel.Error, "Night Audit problems".Loc(), "Night Audit issues require manual actions".Loc());
#pragma warning restore CS0618 // Тип или член устарел
			}

			if (obj.Property != null)
			{
				_context.EventAggregator.GetEvent<CurrentPropertyChanged>().Publish(obj.Property.Id);
			}

			if (PreAuditCheckResults != null)
			{
				// Confirmations are cleared after each completed run, so the next run needs the
				// flagged checks confirmed again.
				foreach (var preAuditCheckResultViewModel in PreAuditCheckResults)
				{
					preAuditCheckResultViewModel.HasConfirmed = false;
				}
			}

			RefreshAuditStatus();
		}

		private Operation<NightAuditResult> GetRunAuditTask()
		{
			Task<NightAuditResult> task;
			// The run command is enabled only once OnLastAuditInfoLoaded has set LastAuditLog.
			// Only a fresh run sends the check results, including
			// the user's confirmations.
			if (LastAuditLog.AuditStatus != PropertyAuditStatus.Complete)
			{
				// A repeat run sends only the property id and no check results.
				task = _propertyService.RerunAuditAsync(_context.SecurityContext.CurrentPropertyId);
			}
			else
			{
				// If no checks have been loaded, PreAuditCheckResults?.Select yields null, so null
				// is passed instead of an empty list.
				task = _propertyService.RunAuditAsync(_context.SecurityContext.CurrentPropertyId, PreAuditCheckResults?.Select(a => a.Model).ToList());
			}

			return new Operation<NightAuditResult>("Night audit run".Loc(), task, true);
		}

		public NamedCommand CmdRunPreAuditChecks
		{
			get
			{
				return _cmdRunPreAuditChecks ?? (_cmdRunPreAuditChecks = new NamedCommand("Preliminary checks".Loc(), new DelegateCommand(CmdRunPreAuditChecksExecute)).WithIcon("\uF021", false));
			}
		}

		private void CmdRunPreAuditChecksExecute()
		{
			// Check results go to PopulatePreAuditCheckResults, and failures are reported by
			// OnRunPreAuditChecksException.
			_context.TaskManager.Execute(new Operation<List<PreAuditCheckResult>>("Reviewing".Loc(), _propertyService.RunPreAuditChecksAsync(_context.SecurityContext.CurrentPropertyId), true), PopulatePreAuditCheckResults, OnRunPreAuditChecksException);
		}

		/// <summary>
		/// Replaces the whole list with new item view models; obj must not be null, since it is
		/// enumerated directly. Each item's PropertyChanged calls InvalidateCommands, so confirming
		/// a check re-evaluates CmdRunAudit.
		/// </summary>
		private void PopulatePreAuditCheckResults(List<PreAuditCheckResult> obj)
		{
			var collection = new List<PreAuditCheckResultViewModel>();
			foreach (var preAuditCheckResult in obj)
			{
				var item = new PreAuditCheckResultViewModel(preAuditCheckResult);
				item.PropertyChanged += (sender, args) => InvalidateCommands();
				collection.Add(item);
			}

			PreAuditCheckResults = collection;
		}

		private bool OnRunPreAuditChecksException(Exception arg)
		{
#pragma warning disable CS0618 // Тип или член устарел
			_context.NotificationsManager.Show(NotificationLevel.Error, "NightAuditViewModel_OnRunPreAuditChecksException_Ошибка".Loc(), arg.Message);
#pragma warning restore CS0618 // Тип или член устарел
			return true;
		}

		[ChildViewModel(TrackInChangesAndErrorTracker = false)]
		[UiAspect]
		public List<PreAuditCheckResultViewModel> PreAuditCheckResults
		{
			get { return _preAuditCheckResults; }
			// Private, so only PopulatePreAuditCheckResults replaces the list. Each replacement
			// notifies the UI and invalidates the commands.
			private set
			{
				_preAuditCheckResults = value;
				OnPropertyChanged("PreAuditCheckResults");
				InvalidateCommands();
			}
		}

		protected override void InitializeMainCommands(ObservableCollection<ICommand> mainCommands)
		{
			// The run command is added before the preliminary checks command.
			mainCommands.Add(CmdRunAudit);
			mainCommands.Add(CmdRunPreAuditChecks);
		}

		protected override void InitializeContextCommands(ObservableCollection<ICommand> commands)
		{
			// Refresh is added ahead of the base class's context commands and reloads only the
			// last audit log.
			commands.Add(new NamedCommand("Refresh".Loc(), new DelegateCommand(RefreshAuditStatus)).WithIcon("\uF021", true));
			base.InitializeContextCommands(commands);
		}

		/// <summary>
		/// Static, so every instance of this view model shares the same model object.
		/// </summary>
		private static object _root = new object();
	}
}
