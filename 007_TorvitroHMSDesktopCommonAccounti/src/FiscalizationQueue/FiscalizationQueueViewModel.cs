/*
 * Shows the fiscalization queue as a searchable, filterable list and lets the user retry
 * fiscalization of queue entries. Items are loaded through the fiscalization service using the
 * filter model and wrapped as item view models. The list refreshes both after a retry finishes and
 * whenever the background fiscalizer reports a processed queue. The Execute command either retries
 * the selected entries, optionally moving them to another workstation, or, with nothing selected
 * and RetryFiscalization on, issues a retry without entry ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Prism.Commands;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;

namespace Torvitro.HMS.Desktop.Common.Accounting.FiscalizationQueue
{
    public class FiscalizationQueueViewModel : SearchableListViewModelCollection<FiscalizationQueueItemViewModel, Torvitro.HMS.Entities.FiscalizationQueue, FiscalizationQueueFilterViewModel>
    {
        private readonly ViewModelContext _context;
        private readonly IFiscalizationServiceAsync _fiscalizationService;
        private WorkstationViewModel _workstationToMove;
        private bool _retryFiscalization;

        public FiscalizationQueueViewModel(ViewModelContext context, IFiscalizationServiceAsync fiscalizationService, BackgroundFiscalizer fiscalizer)
            : base(context, new FiscalizationQueueFilterViewModel(context), true)
        {
            Fiscalizer = fiscalizer;
            _context = context;
            _fiscalizationService = fiscalizationService;
            // Every QueueFiscalized event raised by the fiscalizer triggers a full refresh of this
            // list.
            fiscalizer.QueueFiscalized += FiscalizerOnQueueFiscalized;
        }

        /// <summary>
        /// позволяет реагировать на операции фискализации в фоне
        /// </summary>
        private void FiscalizerOnQueueFiscalized(object sender, EventArgs e)
        {
            // Invoke runs the refresh on the UI dispatcher thread and blocks the caller until it
            // finishes; with no dispatcher the refresh is skipped.
            Application.Current.Dispatcher?.Invoke(() => this.Refresh(true));
        }

        public BackgroundFiscalizer Fiscalizer { get; }

        public string DisplayName => Loc("Fiscalization queue");

        public WorkstationViewModel WorkstationToMove
        {
            get { return _workstationToMove; }
            set
            {
                if (_workstationToMove == value)
                    return;

                _workstationToMove = value;
                OnPropertyChanged();
            }
        }

        public bool RetryFiscalization
        {
            get { return _retryFiscalization; }
            set
            {
                if (_retryFiscalization == value)
                    return;

                _retryFiscalization = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The getter returns the stored filter bound moved back one day, which is the value that
        /// was set.
        /// </summary>
        public DateTime DateTimeTo
        {
            // For example, picking the 10th stores the 11th in the filter and the getter shows the
            // 10th again, so the filter bound lies one day past the chosen date.
            get { return Filter.DateTimeTo.AddDays(-1); }
            set
            {
                Filter.DateTimeTo = value.AddDays(1);
                OnPropertyChanged();
            }
        }

        protected override FiscalizationQueueItemViewModel BuildViewModel(Torvitro.HMS.Entities.FiscalizationQueue model)
        {
            return new FiscalizationQueueItemViewModel(model, Dictionaries);
        }

        protected override Torvitro.HMS.Entities.FiscalizationQueue CreateModel()
        {
            // New entries are stamped with the current property and workstation ids taken from the
            // context.
            return new Torvitro.HMS.Entities.FiscalizationQueue
                   {
                       PropertyId = _context.CurrentProperty.Id,
                       WorkstationId = _context.CurrentWorkstation.WorkstationId
                   };
        }

        protected override Operation<List<Torvitro.HMS.Entities.FiscalizationQueue>> GetAllTask()
        {
            // Calling Reload here starts the service request as soon as the operation is built,
            // and the operation is marked as not stoppable.
            return new Operation<List<Torvitro.HMS.Entities.FiscalizationQueue>>(Loc("Download fiscalization queue"), Reload(), isStopable: false);
        }

        public async Task<List<Torvitro.HMS.Entities.FiscalizationQueue>> Reload()
        {
            return (await _fiscalizationService.GetQueueItemsAsync(Filter.Model)).QueueItems.ToList();
        }

        protected override void CmdOpenItemExecute(FiscalizationQueueItemViewModel viewModel)
        {
            // Opens the folio that owns the item's transaction by navigating through a folio info
            // hyperlink; this needs Transaction, FolioPocket and Folio to be loaded on the model.
            var folioInfoViewModel = new FolioInfoViewModel(new FolioInfo(viewModel.Model.Transaction.FolioPocket.Folio), _context);
            folioInfoViewModel.Hyperlink.CmdNavigate.Execute();
        }

        #region MainCommands

        private List<ICommand> _mainCommands;

        public IEnumerable<ICommand> MainCommands
        {
            get
            {
                // The list is built once, on first read, and subclasses add commands by overriding
                // InitializeMainCommands.
                if (_mainCommands == null)
                {
                    _mainCommands = new List<ICommand>();
                    InitializeMainCommands(_mainCommands);
                }
                return _mainCommands;
            }
        }

        protected virtual void InitializeMainCommands(List<ICommand> mainCommands)
        {
            mainCommands.Add(CmdExecute);
        }

        private NamedCommand _cmdExecute;
        public NamedCommand CmdExecute
        {
            get { return _cmdExecute ?? (_cmdExecute = new NamedCommand(Loc("Execute"), new DelegateCommand(CmdExecuteExecute, CmdExecuteCanExecute)).WithKind(CommandKind.Primary)); }
        }
        private bool CmdExecuteCanExecute()
        {
            return true;
        }
        private void CmdExecuteExecute()
        {

            // Selected items are cast to queue item view models to collect their ids; with no
            // selection the id array stays null, which routes to the RetryFiscalization branch
            // below.
            var selectedItemsId = SelectedItems.Any() ? SelectedItems.Select(si => (si as FiscalizationQueueItemViewModel)).Select(si => si.Model.Id).ToArray() : null;

            Operation operation = null;

            if (selectedItemsId != null && selectedItemsId.Any())
            {
                // Retrying a selection also passes the chosen workstation id, or null when none is
                // chosen.
                operation = new Operation(Loc("Retry fiscalization"),
                    _fiscalizationService.RetryAsync(selectedItemsId, WorkstationToMove?.Id));
            }
            else if (RetryFiscalization)
            {
                // Without a selection this retries with no ids and no workstation; if
                // RetryFiscalization is off as well, no operation is created and nothing runs.
                operation = new Operation(Loc("Retry fiscalization"), _fiscalizationService.RetryAsync(selectedItemsId, null));
            }

            if (operation != null)
            {
                // The task manager runs the operation with UpdateQueue as its continuation, which
                // reloads the list to show the new entry states.
                _context.TaskManager.Execute(operation, UpdateQueue);
            }
        }
        private void UpdateQueue()
        {
            Refresh(true);
        }
        #endregion MainCommands
    }
}
