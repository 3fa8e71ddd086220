/*
 * Drives the history panel of an entity card: it loads the entity's change log through the
 * infrastructure service and presents it both as a list of historical snapshots and as a
 * comparison tree. Loading starts when history mode is switched on and is skipped for new
 * entities. A reload is forced after the parent model changes or the time interval changes. The
 * result arrives asynchronously in OnChangeLogReceived, which builds ChangeLogListViewModel and
 * ComparedEntities from the same entries. Leaving history mode tells the entity card to return to
 * its current model.
 */
using System;
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Logging;
using Quirco.Common.EF;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Prism.Events;
using System.Collections;
using Quirco.Common.DAL.EF.ObjectComparers;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Infrastructure.Configuration;
using Torvitro.HMS.Desktop.Infrastructure.Kinds;
using Quirco.SimpleLocalizer;
using System.Windows.Threading;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels.ChangeLog
{
    public class EntityHistoryViewModel : DictionariesAwareViewModel
    {
        private readonly ViewModelContext _context;

        private readonly IHistoryAwareViewModel _entityCardViewModel;

        private readonly IInfrastructureServiceAsync _infrastructureService;

        private IEntity<long> _model;

        private ChangeLogListViewModel _changeLogListViewModel;

        /// <summary>
        /// SelectedViewMode relies on this order: index 0 holds key false (historical card) and
        /// index 1 holds key true (changes log).
        /// </summary>
        public List<ViewMode<bool>> ViewModes { get; } = new List<ViewMode<bool>>()
        {
            new ViewMode<bool>(false, "\xF00A", "Historical card".Loc()),
            new ViewMode<bool>(true, "\xF03A", "Log of changes".Loc()),
        };

        private bool _changesLogMode;

        private NamedCommand _cmdResetToCurrent;

        public ViewMode<bool> SelectedViewMode
        {
            get { return ChangesLogMode ? ViewModes[1] : ViewModes[0]; }
            set
            {
                // Choosing a mode copies its key into ChangesLogMode, so choosing the card view
                // also reactivates the list.
                ChangesLogMode = value.Key;
                OnPropertyChanged(nameof(SelectedViewMode));
            }
        }

        /// <summary>
        /// Set only once a log has been received, so until then every activation starts a load.
        /// </summary>
        private bool _historyInitialized = false;

        private bool _historyModeActive = false;

        private CompareEntitiesViewModel _comparedEntities;

        /// <summary>
        /// Set by ParentModelChanged and consumed on the next activation, which then forces a
        /// reload.
        /// </summary>
        private bool _reloadDataOnNextActivation = false;

        public EntityHistoryViewModel(IHistoryAwareViewModel entityCardViewModel, ViewModelContext context, IInfrastructureServiceAsync infrastructureService, IEntity<long> model)
            :base(context.Dictionaries)
        {
            _entityCardViewModel = entityCardViewModel;
            _context = context;
            _infrastructureService = infrastructureService;
            _model = model;
            _changesLogMode = false;
        }

        #region Properties

        public bool ChangesLogMode
        {
            get { return _changesLogMode; }
            set
            {
                _changesLogMode = value;
                OnPropertyChanged(nameof(ChangesLogMode));

                // When switching back to the historical card, the list is activated again. If
                // _changeLogListViewModel is not loaded yet, it is activated once it loads.
                if (!_changesLogMode)
                {
                    _changeLogListViewModel?.Activate();
                }
            }
        }

        public bool HistoryModeActive
        {
            get { return _historyModeActive; }
            set
            {
                _historyModeActive = value;

                if (value)
                {
                    // The flag is cleared right after use, so one model change causes at most one
                    // forced reload.
                    LoadHistory(_reloadDataOnNextActivation);
                    _reloadDataOnNextActivation = false;

                    // If the log is already loaded and the card view is shown, the list is
                    // reactivated now. After a first load, OnChangeLogReceived does this instead.
                    if (_historyInitialized && !ChangesLogMode)
                    {
                        _changeLogListViewModel.Activate();
                    }
                }
                else
                {
                    // Turning history off hands the card back its current model.
                    _entityCardViewModel.ResetToCurrentModel();
                }

                OnPropertyChanged(nameof(HistoryModeActive));
            }
        }

        [UiAspect]
        public ChangeLogListViewModel ChangeLogListViewModel
        {
            get { return _changeLogListViewModel; }
            set
            {
                _changeLogListViewModel = value;
                OnPropertyChanged(nameof(ChangeLogListViewModel));
            }
        }

        public CompareEntitiesViewModel ComparedEntities
        {
            get { return _comparedEntities; }
            set
            {
                _comparedEntities = value;
                OnPropertyChanged(nameof(ComparedEntities));
            }
        }

        public NamedCommand CmdResetToCurrent
        {
            get
            {
                // Closing goes through HistoryModeActive, so the card is reset the same way as
                // with the toggle.
                return _cmdResetToCurrent ?? (_cmdResetToCurrent =
                    new NamedCommand("Close".Loc(), new Prism.Commands.DelegateCommand(() => { HistoryModeActive = false; }))
                    .WithKind(CommandKind.Cancel));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Метод, возвращающий фильтр для получения записей лога.
        /// </summary>
        /// <returns>Фильтр для получения записей лога.</returns>
        private LoggingFilter BuildChangeLogQuery()
        {
            DateTime? dateFrom = null;

            // The lower bound is counted back from the current property's CurrentDate; for
            // example, Last7Days from a CurrentDate of the 10th gives the 3rd. Any interval not
            // listed here leaves DateFrom null, so no lower bound is set.
            switch (_currentMode)
            {
                case HistoryInterval.Last7Days:
                    {
                        dateFrom = _context.CurrentProperty.CurrentDate.AddDays(-7);

                        break;
                    }
                case HistoryInterval.Last30Days:
                    {
                        dateFrom = _context.CurrentProperty.CurrentDate.AddDays(-30);

                        break;
                    }
                case HistoryInterval.LastYear:
                    {
                        dateFrom = _context.CurrentProperty.CurrentDate.AddYears(-1);

                        break;
                    }
            }

            // Entries are matched by the full name of the model's runtime type and by its Id.
            return new LoggingFilter()
            {
                SystemId = null,
                EntityType = _model.GetType().FullName,
                EntityId = _model.Id,
                DateFrom = dateFrom
            };
        }

        private void OnChangeLogReceived(IList<BaseEntityChangeLogEntry> obj)
        {
            // Both views are built from the same received entries and replace any earlier ones.
            ChangeLogListViewModel = new ChangeLogListViewModel(_entityCardViewModel, obj);
            
            ComparedEntities = new CompareEntitiesViewModel(obj, Dictionaries);

            // In card mode the new list is activated at once. In changes-log mode it waits until
            // ChangesLogMode is switched off.
            if (!ChangesLogMode)
            {
                _changeLogListViewModel.Activate();
            }

            _historyInitialized = true;
        }

        private void LoadHistory(bool force = false)
        {
            // A new entity has no logged history to query.
            if (_model.IsNew)
            {
                return;
            }

            // Loads when forced or when no log has been received yet. The request runs through the
            // task manager and delivers its result to OnChangeLogReceived.
            if (force | !_historyInitialized)
            {
                _context.TaskManager.Execute(
                    new Quirco.Common.Infrastructure.Operations.Operation<List<BaseEntityChangeLogEntry>>(
                        "Loading the history of changes".Loc(),
                        _infrastructureService.GetEntityChangeLogAsync(BuildChangeLogQuery())),
                    OnChangeLogReceived);
            }
        }

        /// <summary>
        /// Only stores the model and marks a reload; nothing is fetched until history mode is
        /// activated again.
        /// </summary>
        public void ParentModelChanged(IEntity<long> model)
        {
            _model = model;
            _reloadDataOnNextActivation = true;
        }
        #endregion Methods

        #region

        private List<DictionaryEnumItem<HistoryInterval, string>> _modes;
        /// <summary>
        /// The default interval is Last30Days.
        /// </summary>
        private HistoryInterval _currentMode = HistoryInterval.Last30Days;

        public List<DictionaryEnumItem<HistoryInterval, string>> Modes => _modes ?? (_modes = DictionaryRegistryHelper.GetEnumValuePairs<HistoryInterval>());

        public HistoryInterval CurrentMode
        {
            get { return _currentMode; }
            set
            {
                if (_currentMode != value)
                {
                    _currentMode = value;
                    OnPropertyChanged(nameof(CurrentMode));
                    // A changed interval reloads at once with force, whether or not history mode
                    // is active. Setting the same value does nothing.
                    LoadHistory(force: true);
                }

            }
        }

        #endregion
    }
}
