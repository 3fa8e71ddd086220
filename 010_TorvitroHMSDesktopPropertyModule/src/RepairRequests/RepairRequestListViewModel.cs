/*
 * Shows the current property's repair requests as a searchable list in which several rows can be
 * selected. Each row is wrapped in an item view model that saves its own property changes. Loading
 * passes the filter's model to the property service. Each load first rebuilds a ranked list of
 * assignees, and every item view model built afterwards shares it. Changes to the selection
 * re-evaluate the complete and delete commands, which submit the selected requests as background
 * operations and refresh the list when they finish. A change of current property resets the
 * filter, and the list reloads only if it is active.
 */
namespace Torvitro.HMS.Desktop.PropertyModule.RepairRequests
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Windows.Data;
	using System.Windows.Input;
	using Torvitro.HMS.BL.Contracts;
	using Torvitro.HMS.BL.Contracts.Async;
	using Torvitro.HMS.BL.Contracts.RepairRequests;
	using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
	using Torvitro.HMS.Desktop.Infrastructure.Security;
	using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
	using Torvitro.HMS.Entities;
	using Torvitro.HMS.Entities.Dictionaries;
	using Torvitro.HMS.Entities.Security;
	using Quirco.Common.Entities.Security;
	using Quirco.Common.Infrastructure;
	using Quirco.Common.Infrastructure.Operations;
	using Quirco.Common.Infrastructure.Security;
	using Quirco.Common.Mvvm.Commands;
	using Quirco.Common.Mvvm.Notifications;
	using Quirco.Common.Mvvm.ViewModels;
	using Quirco.Common.Mvvm.ViewModels.Attributes;
	using Quirco.Common.Prism;
	using Quirco.Common.Prism.Navigation;
	using Quirco.Common.Prism.Navigation.Base;
	using Quirco.SimpleLocalizer;
	using DelegateCommand = Prism.Commands.DelegateCommand;

	public class RepairRequestListViewModel : Infrastructure.ViewModels.SearchableListViewModelCollection<RepairRequestViewModel, Entities.RepairRequest, RepairRequestFilterViewModel>
	{
		private readonly IClientContext _clientContext;
		private readonly ViewModelContext _context;
		private readonly PropertyModuleNavigationViewModel _propertyNavigationViewModel;
		private readonly IPropertyServiceAsync _propertyServiceAsync;
		private readonly IInfrastructureServiceAsync _infrastructureService;
		/// <summary>
		/// Built once on first read by AssignableUsers. It holds two placeholder entries followed
		/// by the repairmen dictionary.
		/// </summary>
		private CompositeCollection _assignableUsers;

		private NamedCommand _deleteSelectedCommand;
		private ObservableCollection<ICommand> _mainCommands;
		private ObservableCollection<TreeNodeDecoratorViewModel<RoomTypeViewModel>> _roomTypeRoomsCollection;
		private ObservableCollection<RepairRequestViewModel> _selectedRepairRequests;

		public RepairRequestListViewModel(PropertyModuleNavigationViewModel propertyNavigationViewModel,
		                                  IPropertyServiceAsync propertyServiceAsync,
		                                  IInfrastructureServiceAsync infrastructureService,
		                                  ViewModelContext context,
		                                  IClientContext clientContext)
			: base(context, new RepairRequestFilterViewModel(clientContext, context), true)
		{
			_propertyNavigationViewModel = propertyNavigationViewModel;
			_propertyServiceAsync = propertyServiceAsync;
			_infrastructureService = infrastructureService;
			_context = context;
			_clientContext = clientContext;

			// The handler receives the new property id but ignores it. It resets the filter and
			// reloads, reading Context.CurrentProperty afterwards.
			context.EventAggregator
				.GetEvent<Infrastructure.Events.CurrentPropertyChanged>()
				.Subscribe(OnCurrentPropertyChanged);
		}

		public ObservableCollection<ICommand> MainCommands
		{
			get
			{
				// Created once, with the complete command ahead of the delete command. Later reads
				// return the same collection instance.
				return _mainCommands ??
				       (_mainCommands = new ObservableCollection<ICommand> { CmdCompleteSelected, CmdDeleteSelected, });
			}
		}

		public ObservableCollection<ICommand> SecondaryCommands
		{
			// No secondary commands are exposed, and bindings receive null rather than an empty
			// collection.
			get { return null; }
		}

		private NamedCommand _cmdCompleteSelected;

		public NamedCommand CmdCompleteSelected
		{
			get
			{
				return _cmdCompleteSelected ??
				       (_cmdCompleteSelected = new NamedCommand(SimpleLocalizerMixin.Loc("RepairRequestListViewModel_CmdCompleteSelected_ЗавершитьРемонт"),
				                                                new DelegateCommand(CmdCompleteSelectedExecute, CmdCompleteSelectedCanExecute))
					       .WithExecutePermissions(TorvitroPermission.Repair_Close)
					       .WithIcon("\uF00C")
					       .WithKind(CommandKind.Primary));
			}
		}

		private bool CmdCompleteSelectedCanExecute()
		{
			// One opened request in the selection is enough to enable this, unlike delete, which
			// needs every selected request opened. The cast to QuircoPrincipal throws if the
			// thread principal is of any other type.
			return SelectedRepairRequests.Any(x => x.Status == RepairRequestStatus.Opened) &&
			       ((QuircoPrincipal)Thread.CurrentPrincipal).CheckPermission(TorvitroPermission.Repair_Close) ==
			       Quirco.Common.Entities.Permissions.PermissionEvaluationResult.Allowed;
		}

		private void CmdCompleteSelectedExecute()
		{
			// Sends the ids of all selected requests together with the current property id. On
			// success RepairRequectCompleted clears the selection and reloads, and failures go to
			// the context's exception handler.
			_context.TaskManager.Execute(new Operation(SimpleLocalizerMixin.Loc("RepairRequestListViewModel_CmdCompleteSelectedExecute_ЗавершениеРемонтов"),
			                                           _propertyServiceAsync.CompleteRepairRequestsAsync(
				                                           SelectedRepairRequests.Select(rr => rr.Model.Id).ToArray(),
				                                           Context.CurrentProperty.Id, null)),
			                             RepairRequectCompleted,
			                             Context.ExceptionHandler);
		}

		protected override void CmdRefreshExecute()
		{
			// Auto-save is switched off on the old items before they are cleared, so that
			// discarded view models stop writing edits back.
			foreach (var item in Items)
				item.SaveOnPropertyChanged = false;

			ClearItems();
			base.CmdRefreshExecute();
		}

		protected override void OnActivated()
		{
			foreach (var item in Items)
				item.SaveOnPropertyChanged = false;
			ClearItems();
			base.OnActivated();
		}

		private void RepairRequectCompleted()
		{
			// Clearing the selection raises CollectionChanged, which disables both selection
			// commands before the reload. The reload runs only if the refresh command currently
			// allows it.
			SelectedRepairRequests.Clear();
			if (CmdRefresh.CanExecute())
				CmdRefresh.Execute();
		}

		public virtual NamedCommand CmdDeleteSelected
		{
			get
			{
				// No execute permission is attached here. The Repair_DeleteAll check and the
				// opened-status rule live in CmdDeleteSelectedCommandCanExecute instead.
				return _deleteSelectedCommand ??
				       (_deleteSelectedCommand = new NamedCommand(SimpleLocalizerMixin.Loc("Delete"), new DelegateCommand(CmdDeleteSelectedCommandExecute, CmdDeleteSelectedCommandCanExecute))
				                                                     .WithIcon("\uF014")
				                                                     .WithKind(CommandKind.Tertiary));
			}
		}

		public ObservableCollection<RepairRequestViewModel> SelectedRepairRequests
		{
			get
			{
				// The change handler is attached only when the collection is first created, so it
				// is never subscribed twice.
				if (_selectedRepairRequests == null)
				{
					_selectedRepairRequests = new ObservableCollection<RepairRequestViewModel>();
					_selectedRepairRequests.CollectionChanged +=
						_selectedRepairRequests_CollectionChanged;
				}

				return _selectedRepairRequests;
			}
		}

		public ObservableCollection<TreeNodeDecoratorViewModel<RoomTypeViewModel>> RoomTypeRoomsCollection
		{
			get
			{
				// Built once from the dictionaries. Only active, undeleted room types that allow
				// repair requests become top nodes. Each node's child factory picks the rooms
				// whose RoomTypeId equals that node's view model Id.
				return _roomTypeRoomsCollection ??
				       (_roomTypeRoomsCollection =
					       new ObservableCollection<TreeNodeDecoratorViewModel<RoomTypeViewModel>>(Dictionaries.RoomType
					                                                                                .Where(rt => rt.IsActive && !rt.DeletedDate.HasValue && rt.CanHaveRepairRequest)
					                                                                                .Select(rt =>
					                                                                                        new TreeNodeDecoratorViewModel
						                                                                                        <RoomTypeViewModel>(rt,
						                                                                                                            x => x.DisplayName,
						                                                                                                            rtNode =>
							                                                                                                            Dictionaries
								                                                                                                            .Room
								                                                                                                            .Where(
								                                                                                                                   r => r.
									                                                                                                                   RoomTypeId
									                                                                                                                   ==
									                                                                                                                   rtNode.ViewModel
									                                                                                                                         .Id)
								                                                                                                            .Select(r =>
								                                                                                                                    new TreeNodeDecoratorViewModel
									                                                                                                                    <RoomViewModel>
									                                                                                                                    (r, rVM => rVM.DisplayName))))));
			}
		}

		public CompositeCollection AssignableUsers
		{
			get
			{
				// The first container puts two anonymous Id/Value entries ahead of the repairmen:
				// null for "not selected" and -1 for "non assigned". Consumers therefore need to
				// handle these two ids besides real user ids.
				if (_assignableUsers == null)
				{
					_assignableUsers = new CompositeCollection();
					var other = new CollectionContainer
					{
						Collection =
							new ArrayList
							{ new {
										  Id = default(long?),
										  Value = SimpleLocalizerMixin.Loc("The user is not selected")
								  },
								  new {
										  Id = (long?) -1,
										  Value = SimpleLocalizerMixin.Loc("Non assigned")
								  },
							}
					};

					var repairmen = new CollectionContainer { Collection = Dictionaries.Repairmen };

					_assignableUsers.Add(other);
					_assignableUsers.Add(repairmen);
				}

				return _assignableUsers;
			}
		}

		private void OnCurrentPropertyChanged(long obj)
		{
			// The filter is reset whether or not the list is active, but only an active list
			// reloads right away.
			ResetFilter();
			if (IsActive)
				Refresh();
		}

		private void CmdDeleteSelectedCommandExecute()
		{
			// The whole models of the selected requests are sent, not just their ids. On success
			// OnDeleteComplete shows a notification and reloads.
			_context.TaskManager.Execute(new Operation(SimpleLocalizerMixin.Loc("Delete Out of Order"),
			                                           _propertyServiceAsync.DeleteRepairRequestsAsync(SelectedRepairRequests.Select(rr => rr.Model).ToList())),
			                             OnDeleteComplete);
		}

		private bool CmdDeleteSelectedCommandCanExecute()
		{
			// The Any() guard is required because All() returns true on an empty sequence. For
			// example, two selected opened requests pass to the permission check, while one opened
			// and one closed return false.
			if (SelectedRepairRequests.Any() && SelectedRepairRequests.All(x => x.Status == RepairRequestStatus.Opened))
			{
				return ((QuircoPrincipal)Thread.CurrentPrincipal).CheckPermission(TorvitroPermission.Repair_DeleteAll) ==
				       Quirco.Common.Entities.Permissions.PermissionEvaluationResult.Allowed;
			}

			return false;
		}

		private void OnDeleteComplete()
		{
			_context.NotificationsManager.Show(NotificationLevel.Info, SimpleLocalizerMixin.Loc("Delete requests"), SimpleLocalizerMixin.Loc("OOO Requests are deleted"));
			// This reload runs without the CanExecute check that RepairRequectCompleted performs.
			CmdRefresh.Execute();
		}

		private void _selectedRepairRequests_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Every add, remove or clear of the selection re-evaluates both commands, so buttons
			// bound to them update their enabled state.
			CmdCompleteSelected.RaiseCanExecuteChanged();
			CmdDeleteSelected.RaiseCanExecuteChanged();
		}

		protected override Operation<List<Entities.RepairRequest>> GetAllTask()
		{
			// The request is built from Filter.Model as it stands when the load starts.
			return new Operation<List<Entities.RepairRequest>>(SimpleLocalizerMixin.Loc("Load OOO Requests"),
			                                                   _propertyServiceAsync.GetRepairRequestsAsync(Filter.Model));
		}

		protected override RepairRequestViewModel BuildViewModel(Entities.RepairRequest model)
		{
			// New items save on property changes. They all receive the same _assignees array
			// instance, the one set by the most recent ReloadAssignees.
			return new RepairRequestViewModel(_propertyNavigationViewModel, model, _propertyServiceAsync, _infrastructureService, Context,
			                                  _clientContext, false)
			       {
				       SaveOnPropertyChanged = true,
				       Assignees = _assignees,
			       };
		}

		protected override Entities.RepairRequest CreateModel()
		{
			return new Entities.RepairRequest();
		}

		protected override void CmdOpenItemExecute(RepairRequestViewModel viewModel)
		{
			// Auto-save on the list item is switched off before the same view model instance is
			// handed to the card view.
			viewModel.SaveOnPropertyChanged = false;
			new CardActivationDelegateCommand(_propertyNavigationViewModel,
			                                  "--",
			                                  () => new CardActivationIntent(_propertyNavigationViewModel,
			                                                                 "--",
			                                                                 "RepairRequestView", viewModel)).Execute(null);
		}

		[NavigationMethod(typeof(PropertyModuleNavigationViewModel))]
		protected void SetFilter(DateTime? repairDateFrom = null, DateTime? repairDateTo = null, string anchorName = null)
		{
			// Only bounds that are given are overwritten. A null argument leaves the existing
			// filter value in place.
			if (repairDateFrom != null)
				Filter.HasRepairOnDateFrom = repairDateFrom;

			if (repairDateTo != null)
				Filter.HasRepairOnDateTo = repairDateTo;
		}

		protected override void OnDataLoaded(ICollection<Entities.RepairRequest> sourceCollection)
		{
			// Runs before the base handling so that _assignees is current by the time items are
			// built. BuildViewModel copies that reference into each item.
			ReloadAssignees();
			base.OnDataLoaded(sourceCollection);
		}

		/// <summary>
		/// Stays null until the first data load, so items built before then receive null Assignees.
		/// </summary>
		RepairAssigneeViewModel[] _assignees;

		void ReloadAssignees()
		{
			// Fetches per-user task counts for the current property in a blocking call on the
			// calling thread.
			var assignees = _propertyServiceAsync.GetRepairRequestsAssignees(Context.CurrentProperty.Id);
			// Only repairmen that are UserViewModel instances are kept, and a user with no count
			// entry gets 0. For example, user X with 3 tasks and user Y with none are ordered Y
			// then X. Ties are broken by LastNameWithInitials.
			_assignees = Dictionaries.Repairmen.OfType<UserViewModel>().Select(r =>
			                                                                   new RepairAssigneeViewModel
				                                                                   (r, assignees.FirstOrDefault(a => a.UserId == r.Id)?.TasksCount ?? 0))
			                         .OrderBy(r => r.AssignedTasks)
			                         .ThenBy(r => r.User.LastNameWithInitials)
			                         .ToArray();
		}
	}
}
