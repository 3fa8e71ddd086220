/*
 * Drives the housekeeping assignment screen. It loads cleaning assignments for the current filter
 * from the property service and splits them into unassigned and assigned lists. Assigned work is
 * grouped under per-cleaner view models built from the CleanerMen dictionary and narrowed by the
 * filter's selected tags. Commands assign, unassign, auto-distribute and print. Each save goes
 * through the TaskManager and ends in Refresh(true). The cleaner grouping is cached in
 * _availableCleaners and set back to null on filter or user-dictionary changes so the next read
 * rebuilds it. InvalidateCommands re-raises CanExecute after collection changes, loads and saves.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Cleaning;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Operations;
using Torvitro.HMS.Entities;
using Quirco.Common.Reporting;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Notifications;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Prism.Commands;
using Prism.Events;
using Quirco.SimpleLocalizer;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;
namespace Torvitro.HMS.Desktop.PropertyModule.Cleaning
{
	/// <summary>
	/// Searchable list of cleaning assignments, with the filter view model created here and passed
	/// to the base class together with the shared context.
	/// </summary>
	public class CleaningAssignmentsListViewModel:SearchableListViewModelCollection<CleaningAssignmentViewModel, CleaningAssignmentDto,CleaningInfoFilterViewModel>
	{
	    private readonly IPropertyServiceAsync _propertyServiceAsync;
		private NamedCommand _cmdAutoAssign;
		
		private readonly IReportFactory _reportFactory;
		private readonly ViewModelContext _context;
		private readonly IClientContext _clientContext;
		/// <summary>
		/// Lazily built cleaner grouping; null means it must be rebuilt on the next read of
		/// AvailableCleaners.
		/// </summary>
		private ManyToManyNestedCollection<Quirco.Common.Entities.Security.User, CleanerAssignmentViewModel, UserViewModel> _availableCleaners;
		private ObservableCollection<CleaningAssignmentViewModel> _selectedUnassignedCleanings;
		private CleanerAssignmentViewModel _selectedCleaner;
		private NamedCommand _cmdAssignCleaner;
		private NamedCommand _cmdUnassignCleaner;
		private NamedCommand _cmdPrintAssignments;
		private List<ICommand> _secondaryCommands;
	    public CleaningAssignmentsListViewModel(IReportFactory reportFactory, IPropertyServiceAsync propertyServiceAsync, ViewModelContext context, IClientContext clientContext)
            :base(context, new CleaningInfoFilterViewModel(context, clientContext), true)
		{
		    _reportFactory = reportFactory;
		    _propertyServiceAsync = propertyServiceAsync;
		    _context = context;
		    _clientContext = clientContext;
			// Reacts only to dictionary loads whose names include "User", on the UI thread;
			// passing false for keepSubscriberReferenceAlive makes Prism hold this subscriber
			// weakly.
			context.EventAggregator.GetEvent<DictionariesLoadedOnClient>().Subscribe(
				UserDictionaryChanged, ThreadOption.UIThread, false, names => names.Any(n => n == "User"));

			// A change of the current property resets the filter and refreshes the date-based
			// Title.
			_context.EventAggregator.GetEvent<CurrentPropertyChanged>().Subscribe(OnCurrentPropertyChanged);

			Filter.FilterChanged += Filter_FilterChanged;
		}


	    public IEnumerable<CleaningAssignmentViewModel> UnassignedCleanings
		{
			// Recomputed as a new list on every read, so the PropertyChanged raised in
			// OnCollectionChanged makes bindings pick up current Items.
			get { return Items.Where(a => !a.AssignedUserId.HasValue).ToList(); }
		}

		public IEnumerable<CleaningAssignmentViewModel> AssignedCleanings
		{
			get { return Items.Where(a => a.AssignedUserId.HasValue).ToList(); }
		}

		public IEnumerable<CleaningAssignmentViewModel> SelectedAssignments
		{
			// Flattens the per-cleaner selections into one list; touching AvailableCleaners here
			// may build it.
			get { return AvailableCleaners.SelectMany(a => a.SelectedAssignments).ToList(); }
		}

		public string Title
		{
			get { return string.Format(Loc("Housekeeping assignement for {0:d}"), Filter.HotelDate); }
		}

		public ObservableCollection<CleaningAssignmentViewModel> SelectedUnassignedCleanings
		{
			get
			{
				// Created on first access and the handler is attached only then, so selection
				// changes reach InvalidateCommands exactly once per change.
				if (_selectedUnassignedCleanings == null)
				{
					_selectedUnassignedCleanings = new ObservableCollection<CleaningAssignmentViewModel>();
					_selectedUnassignedCleanings.CollectionChanged += _selectedUnassignedCleanings_CollectionChanged;
				}
				return _selectedUnassignedCleanings;
			}
		}

		public CleanerAssignmentViewModel SelectedCleaner
		{
			get { return _selectedCleaner; }
			set
			{
				// Reference comparison avoids redundant notifications; the assign command is
				// re-evaluated because its CanExecute depends on this value.
				if (_selectedCleaner == value) return;
				_selectedCleaner = value;
				OnPropertyChanged("SelectedCleaner");
				CmdAssignCleaner.RaiseCanExecuteChanged();
			}
		}

		public IEnumerable<ICommand> MainCommands
		{
			get { return Commands; }
		}

		public IEnumerable<ICommand> SecondaryCommands
		{
			get
			{
				// Built once in the order auto-assign, unassign, assign.
				if (_secondaryCommands == null)
				{
					_secondaryCommands = new List<ICommand>();
					InitializeSecondaryCommands(_secondaryCommands);
				}
				return _secondaryCommands;
			}
		}

        /// <summary>
        /// Cleaner users allowed by the tag filter; null until the filter handler or the
        /// AvailableCleaners getter fills it.
        /// </summary>
        private List<Quirco.Common.Entities.Security.User> _cleanerModelCollection;
		public ManyToManyNestedCollection<Quirco.Common.Entities.Security.User, CleanerAssignmentViewModel, UserViewModel> AvailableCleaners
		{
			get
			{
				if (_availableCleaners == null)
				{
                    // Before any filter change has run, every cleaner is allowed.
                    if (_cleanerModelCollection == null) 
                    {
                        _cleanerModelCollection =
                            Dictionaries.CleanerMen.Cast<UserViewModel>().Select(a => a.Model).ToList();
                    }
                    // Pairs the full CleanerMen view model list with the filtered user list, keyed
                    // by user id; both factory lambdas wrap a user in a CleanerAssignmentViewModel
                    // owned by this list.
                    _availableCleaners =
				              new ManyToManyNestedCollection<Quirco.Common.Entities.Security.User, CleanerAssignmentViewModel,
				                  UserViewModel>(
				                  Dictionaries.CleanerMen.Cast<UserViewModel>().ToList(),
				                  user => new CleanerAssignmentViewModel(user, this),
				                  user => user.User.Id,
                                  _cleanerModelCollection,
				                  user =>
				                      new CleanerAssignmentViewModel(Dictionaries.User.Get(user.Id), this),
				                  () => new Quirco.Common.Entities.Security.User());

					// Adding or removing cleaners changes whether auto-assign can run.
					_availableCleaners.CollectionChanged += _availableCleaners_CollectionChanged;
				}
				return _availableCleaners;
			}
		}

		public NamedCommand CmdAutoAssign
		{
			get
			{
				// Commands are created once and reused, so RaiseCanExecuteChanged reaches the
				// instance the UI is bound to.
				return _cmdAutoAssign ?? (_cmdAutoAssign =
				                          new NamedCommand(Loc("Distribute automatically"), new DelegateCommand(CmdAutoAssignExecute, CmdAutoAssignCanExecute)).WithKind(CommandKind.Primary));
			}
		}

		public NamedCommand CmdPrintAssignments
		{
			get
			{
				return _cmdPrintAssignments ?? (_cmdPrintAssignments =
				                                new NamedCommand(Loc("CmdPrint"), new DelegateCommand(CmdPrintAssignmentsExecute)).WithIcon("\uf02f").WithKind
				                                    (CommandKind.Primary));
			}
		}


		public NamedCommand CmdAssignCleaner
		{
			get
			{
				return _cmdAssignCleaner ?? (_cmdAssignCleaner = new NamedCommand(Loc("CleaningAssignmentsListViewModel_CmdAssignCleaner_Назначить"),
				                                                                  new DelegateCommand(CmdAssignCleanerExecute, CmdAssignCleanerCanExecute))
				                                                .WithIcon("\uf149")
				                                                .WithKind(CommandKind.Secondary));
			}
		}

		public NamedCommand CmdUnassignCleaner
		{
			get
			{
				return _cmdUnassignCleaner ?? (_cmdUnassignCleaner = new NamedCommand(Loc("Remove the assignment"),
																				  new DelegateCommand(CmdUnassignCleanerExecute, CmdUnassignCleanerCanExecute))
																				.WithIcon("\uf00d")
																				.WithKind(CommandKind.Negotiative));
			}
		}

		


#region Загрузка данных
		/// <summary>
		/// The property id argument is not used; only the reset and title refresh matter.
		/// </summary>
		private void OnCurrentPropertyChanged(long obj)
		{
			ResetFilter();
			OnPropertyChanged("Title");
		}
#endregion


		/// <summary>
		/// Reuses the filter handler so a reloaded user dictionary rebuilds the cleaner list with
		/// the same tag rules.
		/// </summary>
		private void UserDictionaryChanged(string[] obj)
		{
			Filter_FilterChanged(this, EventArgs.Empty);
		}

		private void Filter_FilterChanged(object sender, EventArgs e)
		{
			// With tags 3 and 7 selected, the patterns are "/3/" and "/7/". A user with
			// SerializedTags "/7/12/" is kept, a user with "/5/" is dropped, and a user with empty
			// tags is always kept.
			if (Filter.Tags.SelectedTags.Any())
			{
				var likeTexts = Filter.Tags.SelectedTags.Select(tagId => string.Concat("/", tagId, "/"));
                _cleanerModelCollection =
                    Dictionaries.CleanerMen.Cast<UserViewModel>().Select(a => a.Model)
                        .Where(u => string.IsNullOrEmpty(u.SerializedTags) || likeTexts.Any(lt => u.SerializedTags.Contains(lt)))
                        .ToList();

			}
			else
			{
                _cleanerModelCollection = Dictionaries.CleanerMen.Cast<UserViewModel>().Select(a => a.Model).ToList();
			}

			// Dropping the cached collection makes the AvailableCleaners getter rebuild it from
			// the new _cleanerModelCollection when the raised notification is handled.
			_availableCleaners = null;

			OnPropertyChanged("AvailableCleaners");
		}


		private void _selectedUnassignedCleanings_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			InvalidateCommands();
		}

		private void InitializeSecondaryCommands(List<ICommand> secondaryCommands)
		{
		    secondaryCommands.Add(CmdAutoAssign);
            secondaryCommands.Add(CmdUnassignCleaner);
            secondaryCommands.Add(CmdAssignCleaner);
		}

		private void _availableCleaners_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			InvalidateCommands();
		}

		/// <summary>
		/// The load uses the filter's model as the query for the service call.
		/// </summary>
		protected override Operation<List<CleaningAssignmentDto>> GetAllTask()
		{
		    return new Operation<List<CleaningAssignmentDto>>
		        (Loc("Load room assignment"), _propertyServiceAsync.GetCleaningAssignmentsAsync(Filter.Model));
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			base.OnCollectionChanged(e);
			// Muted events suppress the list notifications, but commands are still re-evaluated.
			if (!AreEventsMuted)
			{
				OnPropertyChanged("UnassignedCleanings");
				OnPropertyChanged("AssignedCleanings");
			}
			InvalidateCommands();
		}

		private bool CmdAutoAssignCanExecute()
		{
			// Needs at least one cleaner and one unassigned task; reading AvailableCleaners can
			// trigger its construction.
			return AvailableCleaners.Any() && UnassignedCleanings.Any();
		}

		private void CmdAutoAssignExecute()
		{
			var dialog = new SelectAvailableCleanersDialogViewModel(Loc("Choose a housekeeper"),
			                                                        string.Empty, Loc("CleaningAssignmentsListViewModel_CmdAutoAssignExecute_Распределить"),
																	 Loc("Cancel"), AvailableCleaners);
			// A null dialog result is treated like a cancel.
			if (_context.ModalDialogService.ShowDialog<bool?>(dialog).GetValueOrDefault(false))
			{
				var cleanerIds = dialog.SelectedCleaners.Select(c => c.User.Id).ToList();
				var unassignedTasks = UnassignedCleanings.Select(uc => uc.Model);
				var pickedTasks = dialog.SelectedCleaners.SelectMany(c => c.Assignments).Select(ac => ac.Model);
				// Tasks already held by the chosen cleaners are sent together with every
				// unassigned task; Union removes duplicates according to the DTO's equality.
				var oldTasks = unassignedTasks.Union(pickedTasks).ToList();

				_context.TaskManager.Execute<List<CleaningAssignmentDto>>(
					new Operation<List<CleaningAssignmentDto>>(Loc("CleaningAssignmentsListViewModel_CmdAutoAssignExecute_РаспределениеЗаданийНаУборку"),
															   _propertyServiceAsync.AutoAssignCleaningAssignmentsAsync(cleanerIds, oldTasks), true), 
															   OnAutoAssignComplete, 
					                                           OnAutoAssignError);
			}
		}

	    /// <summary>
	    /// For a validation fault it applies the entities carried in the fault, reloads and returns
	    /// true; any other exception returns false.
	    /// </summary>
	    private bool OnAutoAssignError(Exception arg)
		{
			var ve = arg as FaultException<ValidationFault<CleaningAssignmentDto>>;
			if (ve != null)
			{
				var collection = ve.Detail.Entities;
				UpdateCollection(collection);
				Refresh(true);
				return true;
			}
			return false;
		}

		private void OnAutoAssignComplete(List<CleaningAssignmentDto> obj)
		{
			// Selection is cleared before the list is replaced so no stale items remain selected.
			SelectedUnassignedCleanings.Clear();
			UpdateCollection(obj);
			Refresh(true);
			_context.NotificationsManager.Show(NotificationLevel.Info, Loc("CleaningAssignmentsListViewModel_OnAutoAssignComplete_РаспределениеЗаданий"),
							  Loc("Rooms assigned automatically"));
		}

		private void CmdPrintAssignmentsExecute()
		{
			var dialog = new SelectAvailableCleanersDialogViewModel(Loc("Choose a housekeeper"),
																	 string.Empty, Loc("OK"), Loc("Cancel"), AvailableCleaners);
			if (_context.ModalDialogService.ShowDialog<bool?>(dialog).GetValueOrDefault(false))
			{
				var cleanerIds = dialog.SelectedCleaners.Select(c => c.User.Id).ToList();
				// Only assignments of cleaners ticked in the dialog are printed. For example, with
				// cleaners 4 and 9 ticked, an assignment with AssignedUserId 4 is included and one
				// with 6 is not.
				Dictionary<string, object> dataSources = new Dictionary<string, object>
				{
					{
						"AssignedCleaning", AssignedCleanings
						.Where(x => x.AssignedUserId.HasValue && cleanerIds.Contains(x.AssignedUserId.Value))
						.Select(c => new AssignedCleaningReport(c))
						.ToList()
					}
				};
                
				// The report is built inside a task with an empty parameter dictionary and the
				// single data source above.
				_context.TaskManager.Execute<IReport>(new Operation<IReport>(Loc("CleaningAssignmentsListViewModel_CmdPrintAssignmentsExecute_ПечатьДокумента"),
																						new Task<IReport>(() => _reportFactory.CreateReport("Forms\\AssignedCleanings",
																						 new Dictionary<string, object>(), dataSources)),true),
																						 report =>
																						 {
																							// Holding left Shift when the report is ready opens
																							// the report designer instead of rendering and
																							// showing it.
																							if (Keyboard.IsKeyDown(Key.LeftShift))
																							{
																								report.ShowDesign();
																								return;
																							}
																							report.Render(true);
																							report.ShowDialog();
																						},
																						Context.ExceptionHandler);
			}
		}

		private bool CmdAssignCleanerCanExecute()
		{
			if (SelectedCleaner != null)
			{
				// Needs a chosen cleaner plus either a selected unassigned task or a selected task
				// owned by someone else. For example, with cleaner 5 chosen and only tasks of
				// cleaner 5 selected, the command is disabled.
				return SelectedUnassignedCleanings.Any() ||
					AvailableCleaners.SelectMany(a => a.SelectedAssignments).Any(a => a.AssignedUserId != SelectedCleaner.User.Id);
			}
			return false;
		}

		private bool CmdUnassignCleanerCanExecute()
		{
			return true;
		}

		private void CmdUnassignCleanerExecute()
		{
			// Collects every selected assignment across all cleaners, clears its user and saves
			// only those.
			var list = new List<CleaningAssignmentViewModel>();
			foreach (var cleanerassignmentViewModel in AvailableCleaners)
			{
				if (cleanerassignmentViewModel.SelectedAssignments != null && cleanerassignmentViewModel.SelectedAssignments.Any())
				{
					foreach (var selectedAssignment in cleanerassignmentViewModel.SelectedAssignments)
					{
						selectedAssignment.AssignedUserId = null;
						list.Add(selectedAssignment);
					}
					// Selections are cleared after the inner loop has finished enumerating them.
					cleanerassignmentViewModel.SelectedAssignments.Clear();
					cleanerassignmentViewModel.OnPropertyChanged("CmdUnassignCleanerExecute");
					cleanerassignmentViewModel.OnPropertyChanged("Assignments");
				}
			}
		    OnPropertyChanged("UnassignedCleanings");
			

			Context.TaskManager.Execute<List<CleaningAssignmentDto>>(new Operation<List<CleaningAssignmentDto>>
				(Loc("Saving…"), _propertyServiceAsync.SaveCleaningAssignmentsAsync(list.Select(a => a.Model).ToList())),
				d =>
				OnDataSaved(d, Loc("Rooms assignments are cancelled")), Context.ExceptionHandler);
		}

		private void CmdAssignCleanerExecute()
		{
			// Copies the selection so the tasks added below do not change the bound
			// SelectedUnassignedCleanings collection.
			var sc = SelectedUnassignedCleanings.ToList();
			// If no cleaner is chosen, the id becomes null, which leaves the tasks unassigned.
			sc.ForEach(a => a.AssignedUserId = SelectedCleaner != null ? SelectedCleaner.User.Id : new long?());

			// Tasks already selected under any cleaner are moved to the chosen cleaner as well and
			// saved in the same call.
			var da = AvailableCleaners.SelectMany(a => a.SelectedAssignments);
			foreach (var d in da)
			{
				sc.Add(d);
				d.AssignedUserId = SelectedCleaner != null ? SelectedCleaner.User.Id : new long?();
			}

			Context.TaskManager.Execute<List<CleaningAssignmentDto>>(new Operation<List<CleaningAssignmentDto>>
                (Loc("Saving…"), _propertyServiceAsync.SaveCleaningAssignmentsAsync(sc.Select(a => a.Model).ToList())),
                d =>
                    OnDataSaved(d, Loc("CleaningAssignmentsListViewModel_CmdAssignCleanerExecute_ЗаданияНаУборкуНазначены")), 
                Context.ExceptionHandler);
		}

		/// <summary>
		/// The returned list is not applied directly; state is rebuilt by the Refresh(true) reload.
		/// The default message applies only when a caller omits one.
		/// </summary>
		private void OnDataSaved(List<CleaningAssignmentDto> obj, string message = "Задания на уборку сохранены")
		{
			_context.NotificationsManager.Show(NotificationLevel.Info, Loc("Saving"), message);
			SelectedUnassignedCleanings.Clear();
			Refresh(true);
			InvalidateCommands();
		}

		protected override void OnDataLoaded(ICollection<CleaningAssignmentDto> sourceCollection)
		{
			base.OnDataLoaded(sourceCollection);
			// Each cleaner view model updates after the base class has loaded Items, so its
			// assignments reflect the new data.
			foreach (var availableCleaner in AvailableCleaners)
			{
				availableCleaner.Update();
			}
			InvalidateCommands();
		}

		public override ObservableCollection<ICommand> InitializeCommands(ObservableCollection<ICommand> commands)
		{
			var cmd = base.InitializeCommands(commands);
			// Base commands are discarded; the main command bar shows only printing.
			cmd.Clear();
			cmd.Add(CmdPrintAssignments);
			return cmd;
		}

		protected override CleaningAssignmentViewModel BuildViewModel(CleaningAssignmentDto model)
		{
            // Wraps each DTO with the client context and shared dictionaries.
            return new CleaningAssignmentViewModel(_clientContext, Context.Dictionaries, model);
        }

		protected override CleaningAssignmentDto CreateModel()
		{
			return new CleaningAssignmentDto();
		}

		private void InvalidateCommands()
		{
			// Both main and secondary commands are re-raised; ToList takes a snapshot before
			// iterating.
			Commands.OfType<NamedCommand>().ToList().ForEach(c => c.RaiseCanExecuteChanged());
			SecondaryCommands.OfType<NamedCommand>().ToList().ForEach(c => c.RaiseCanExecuteChanged());
		}
	}
}
