/*
 * Base for a list view model that is driven by a separate search filter view model. It exposes the
 * filter and a lazily built command set: Find, which reuses the inherited refresh command, a
 * toggle for the extended search panel, and Clear filter. The filter is reset once during
 * construction, and afterwards through CmdResetFilter. Derived classes shape the command set by
 * overriding InitializeFilterCommands, ExtendedSearchButtonCollapsed or ResetFilter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Prism.Commands;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
	[Obsolete("Use SearchableListViewModelCollectionEx")]
	public abstract class SearchableListViewModelCollection<TViewModel, TModel, TFilter> : ListViewModelCollection<TViewModel, TModel>, IHasSearchFilter
		where TViewModel : ViewModel<TModel>
		where TModel : class
		where TFilter : ViewModel, ISearchFilterViewModel
	{
		private readonly TFilter _filter;
		private NamedCommand _cmdResetFilter;
		private ObservableCollection<ICommand> _filterCommands;
		private bool _showExtendedSearch;
		private string _commandNameCmdRefresh = "Find";

		protected SearchableListViewModelCollection(ViewModelContext context, TFilter filter, bool forceModelReloadOnActivation = true)
			: base(context, forceModelReloadOnActivation)
		{
			_filter = filter;
			// The list starts from a cleared filter rather than from whatever state the supplied
			// filter already held.
			_filter.ResetFilter();
		}

		public TFilter Filter
		{
			get { return _filter; }
		}

		public NamedCommand CmdResetFilter
		{
			get
			{
				// Created on first read and then cached, so the instance added to FilterCommands
				// is the one bindings see.
				return _cmdResetFilter
					   ?? (_cmdResetFilter = new NamedCommand("Clear filter".Loc(),
						   new DelegateCommand(ResetFilter, () => true)).WithIcon("\xf00d"));
			}
		}

		public ObservableCollection<ICommand> FilterCommands
		{
			// Built once on first access, so anything InitializeFilterCommands depends on must be
			// ready before the first binding reads this property.
			get { return _filterCommands ?? (_filterCommands = InitializeFilterCommands(new ObservableCollection<ICommand>())); }
		}

		public bool IsHistorySupported
		{
			get { return false; }
		}

		ISearchFilterViewModel IHasSearchFilter.Filter
		{
			get { return Filter; }
		}

		public virtual ObservableCollection<ICommand> InitializeFilterCommands(ObservableCollection<ICommand> commands)
		{
			// Commands are added in a fixed order: Find, which is marked as the default and runs
			// the inherited CmdRefresh, then the extended-search toggle, then Clear filter.
			commands.Add(new NamedCommand("Find".Loc(), CmdRefresh).WithKind(CommandKind.Increase).WithIcon("\xf002", nameForClipboard:false).WithDefaultFlag(true));
			
			// Each click flips ShowExtendedSearch; the collapsed state is taken from
			// ExtendedSearchButtonCollapsed once, when the list is built.
			var cmdExtendedSearch = new NamedCommand("Extended search".Loc(), new DelegateCommand(() => ShowExtendedSearch = !ShowExtendedSearch))
															.WithKind(CommandKind.Increase).WithIcon("\xf141").AsExtender().AsCollapsed(ExtendedSearchButtonCollapsed()).WithToolTip("Show advanced search bar".Loc());

			commands.Add(cmdExtendedSearch);
			commands.Add(CmdResetFilter.AsNarrow());
			return commands;
		}

		public virtual bool ExtendedSearchButtonCollapsed()
		{
			return true;
		}

		public bool ShowExtendedSearch
		{
			get { return _showExtendedSearch; }
			set
			{
				_showExtendedSearch = value;
				OnPropertyChanged("ShowExtendedSearch");
			}
		}

		/// <summary>
		/// Overrides can clear list-side state as well, but should keep this call so the filter
		/// itself is reset.
		/// </summary>
		protected virtual void ResetFilter()
		{
			Filter.ResetFilter();
		}

		protected override Operation<List<TModel>> SaveTask()
		{
			// Поиск является просмотровой формой, которая отражает информацию на конкретную дату, и не предусматривает обновоение данных
			throw new NotImplementedException();
		}
	}
}
