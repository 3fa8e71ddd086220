/*
 * Runs the night-audit journal screen: it keeps a selected audit date and an errors-only filter,
 * loads audit entries for the current property from the property service, and exposes them as
 * wrapped view models. Setting either value runs CmdRefresh at once, and the previous/next day
 * commands only shift AuditDate, so every reload goes through CmdRefreshExecute. Results come back
 * through the task manager callback, which drops any response from a superseded load.
 */
using System;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Infrastructure.Operations;
using System.Collections.ObjectModel;
using Quirco.Common.Mvvm.Commands;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using System.Threading;
using System.Globalization;
using Quirco.SimpleLocalizer;
using Prism.Commands;

namespace Torvitro.HMS.Desktop.PropertyModule.NightAudit
{
    public class HotelAuditJournalViewModel : ViewModel
    {
        readonly IPropertyServiceAsync _propertyService;
        readonly ViewModelContext _context;

        DateTime _auditDate;
        bool _showErrorsOnly;
        ObservableCollection<PropertyAuditContentViewModel> _searchResults;
        NamedCommand _cmdPrevDate;
        NamedCommand _cmdNextDate;

        /// <summary>
        /// Notifies the view, then starts a reload for the new date unless updates are suspended.
        /// </summary>
        public DateTime AuditDate { 
            get { return _auditDate; }
            set
            {
                _auditDate = value;
                OnPropertyChanged("AuditDate");
                CmdRefresh.Execute();
            }
        }

        public bool ShowErrorsOnly
        { 
            get { return _showErrorsOnly; }
            set
            {
                // The field must be set before CmdRefresh runs, because the refresh reads
                // ShowErrorsOnly when it builds the query.
                _showErrorsOnly = value;
                CmdRefresh.Execute();
                OnPropertyChanged("ShowErrorsOnly");
            }
        }

        public ObservableCollection<PropertyAuditContentViewModel> SearchResults
        {
            get { return _searchResults; }
            set
            {
                _searchResults = value;
                OnPropertyChanged("SearchResults");
            }
        }

        public NamedCommand CmdPrevDate
        {
            get
            {
                // Built once on first access and cached, so later reads return the same command.
                return _cmdPrevDate ?? (_cmdPrevDate =
                new NamedCommand(
                    "CleaningCompletionListViewModel_CmdPrevDate_ПредыдущийДень".Loc(),
                    new Telerik.Windows.Controls.DelegateCommand(CmdPrevDateExecute)).WithIcon("\uF060", true));
            }
        }

        public NamedCommand CmdNextDate
        {
            get
            {
                return _cmdNextDate ?? (_cmdNextDate =
                    new NamedCommand(
                        "CleaningCompletionListViewModel_CmdNextDate_СледующийДень".Loc(),
                        new Telerik.Windows.Controls.DelegateCommand(CmdNextDateExecute)).WithIcon("\uF061", true));
            }
        }

        private void CmdNextDateExecute(object obj)
        {
            // Going through the setter rather than the field is what makes a day step reload the
            // journal.
            AuditDate = AuditDate.AddDays(1);
        }

        private void CmdPrevDateExecute(object obj)
        {
            AuditDate = AuditDate.AddDays(-1);
        }

        DelegateCommand _cmdRefresh;
        public DelegateCommand CmdRefresh
        {
            get
            {
                if (_cmdRefresh == null) 
                    _cmdRefresh = new DelegateCommand(CmdRefreshExecute);
                return _cmdRefresh;
            }
        }

        /// <summary>
        /// While true, refresh requests are skipped rather than queued, so after clearing it the
        /// caller must run CmdRefresh to load data for values set in between.
        /// </summary>
        bool _suspendUpdates;
        /// <summary>
        /// Each started load captures the next number; if load 1 is still pending when load 2
        /// starts, load 1's callback sees 1 != 2 and discards its data.
        /// </summary>
        int _loadVersion;
        private void CmdRefreshExecute()
        {
            // The query takes the current property, date and filter at the moment of the call; a
            // load started earlier is ignored once a newer load has been started.
            if (!_suspendUpdates)
            {
                var version = ++_loadVersion;
                _context.TaskManager.Execute(
                    new Operation<System.Collections.Generic.List<PropertyAuditContent>>(
                        "Load Audit Log".Loc(),
                        _propertyService.GetAuditContentInfoAsync(
                            _context.SecurityContext.CurrentPropertyId,
                            AuditDate,
                            ShowErrorsOnly),
                        false),
                    data => { if (version == _loadVersion) OnDataLoaded(data); });
            }
        }

        /// <summary>
        /// Fills a new collection and swaps it in with one assignment, so the view sees a single
        /// SearchResults change instead of one per item.
        /// </summary>
        private void OnDataLoaded(System.Collections.Generic.List<PropertyAuditContent> data)
        {
            var collection = new ObservableCollection<PropertyAuditContentViewModel>();
            foreach (var i in data)
            {
                collection.Add(new PropertyAuditContentViewModel(i, _context.Dictionaries));
            }
            SearchResults = collection;
        }

        public HotelAuditJournalViewModel(
            ViewModelContext context, 
            IPropertyServiceAsync propertyService)
        {
            _context = context;
            _propertyService = propertyService;
        }

        public void SuspendUpdates(bool suspend)
        {
            _suspendUpdates = suspend;
        }


        /// <summary>
        /// Read from the current thread each time it is accessed, not stored.
        /// </summary>
        public CultureInfo CultureInfo { get { return Thread.CurrentThread.CurrentUICulture; } }
    }
}
