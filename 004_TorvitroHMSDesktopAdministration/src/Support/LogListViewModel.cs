/*
 * Presents log entries fetched from the infrastructure service as a read-only list. Entries are
 * downloaded through a localized operation and each one is wrapped in a LogEntryViewModel. The
 * save operation and the save and add commands are all null, so there is nothing to bind for
 * editing.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Support
{
    public class LogListViewModel : ListViewModelCollection<LogEntryViewModel, LogEntry>
    {
        readonly IInfrastructureServiceAsync _infrastructureService;

        public LogListViewModel(IInfrastructureServiceAsync infrastructureService, ViewModelContext context)
            : base(context, true)
        {
            _infrastructureService = infrastructureService;
        }

        protected override LogEntryViewModel BuildViewModel(LogEntry model)
        {
            return new LogEntryViewModel(model);
        }

        protected override LogEntry CreateModel()
        {
            // Returns an empty entry with every field at its default.
            return new LogEntry();
        }

        protected override Operation<System.Collections.Generic.List<LogEntry>> GetAllTask()
        {
            // The third argument is true here, while the role list passes false.
            return new Operation<System.Collections.Generic.List<LogEntry>>(SimpleLocalizerMixin.Loc("Downloading the log"), _infrastructureService.GetLogEntriesAsync(), true);
        }

        protected override Operation<System.Collections.Generic.List<LogEntry>> SaveTask()
        {
            // Log entries are never written back, so no save operation exists.
            return null;
        }

        public override NamedCommand CmdSave
        {
            get { return null; }
        }

        /// <summary>
        /// A null command leaves the view with no add action to bind.
        /// </summary>
        public override NamedCommand CmdAdd
        {
            get { return null; }
        }
    }
}
