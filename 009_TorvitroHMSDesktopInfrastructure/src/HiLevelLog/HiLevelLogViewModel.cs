/*
 * Shows a feed of high-level log entries for one entity and lets the user add or delete comments
 * on it. Assigning Context captures the entity's type, id and optional session, rebuilds the
 * pending entry, and calls Reload. Reload fetches up to 300 entries through the infrastructure
 * service and passes them to DataLoaded, which groups them by session. The add and delete commands
 * write through the same create-or-update call, and each reloads the feed once the task completes.
 * The entity fields set by Context are shared by Reload, CreateNewEntry and the add command's
 * can-execute check, so Context must be set before any of them is useful.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.HiLevelLog
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    using DevExpress.Mvvm;

    using Torvitro.HMS.BL.Contracts.Async;
    using Torvitro.HMS.BL.Contracts.Infrastructure;
    using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
    using Torvitro.HMS.Entities.Security;
    using Torvitro.HMS.HiLevelLog;

    using Quirco.Common.EF;
    using Quirco.Common.Infrastructure.Operations;
    using Quirco.Common.Infrastructure.Security;
    using Quirco.Common.Mvvm.Commands;
    using Quirco.Common.Mvvm.Dialogs;
    using Quirco.Common.Mvvm.ViewModels;
    using Quirco.Common.Mvvm.ViewModels.Attributes;
    using Quirco.SimpleLocalizer;

    using Torvitro.HMS.Desktop.Infrastructure.KeyValue;

    public class HiLevelLogViewModel : ViewModel
    {
        private readonly IInfrastructureServiceAsync _infrastructureService;
        private readonly ViewModelContext _context;

        /// <summary>
        /// Set only by the Context setter; null until a model-bearing context arrives.
        /// </summary>
        private string _entityType { get; set; }
        /// <summary>
        /// Null both before any context and for an unsaved model (Id 0), which makes Reload show an
        /// empty feed without calling the service.
        /// </summary>
        private string _entityId { get; set; }
        /// <summary>
        /// Copied into new entries as their Session when the context also implements IHasSession.
        /// </summary>
        private Guid? _sessionId { get; set; }

        public HiLevelLogViewModel(IInfrastructureServiceAsync infrastructureService, ViewModelContext context)
        {
            _infrastructureService = infrastructureService;
            _context = context;
        }

        [AffectedByProperties("Items")]
        public string Title
        {
            get
            {
                // The count is 0 while Items is still null, before the first load.
                return SimpleLocalizerMixin.Loc("Feed {0}", _items?.Count ?? 0);
            }
        }

        public object Context
        {
            set
            {
                // A context that does not implement IHasModel<IEntity<long>> is ignored, so the
                // view keeps the previous entity.
                var mv = value as IHasModel<IEntity<long>>;
                if (mv != null)
                {
                    _entityType = mv.Model.GetType().FullName;
                    _entityId = mv.Model.Id == 0 ? null : mv.Model.Id.ToString();
                    _sessionId = (mv as IHasSession)?.SessionId;
                    // The new entry is rebuilt only after the fields are set, so that it carries
                    // the new entity's type, id and session.
                    NewEntry = CreateNewEntry();                    
                    Reload();
                    // Can-execute depends on the entity fields just changed, so the button state
                    // must be refreshed here and not only when Comment changes.
                    CmdAddComment.RaiseCanExecuteChanged();
                }
            }
        }

        private void Reload()
        {
            if (_entityId == null)
            {
                Items = new ObservableCollection<LogItemViewModel>();
                return;
            }

            // The service call starts while this argument is being built; TaskManager then routes
            // the result array to DataLoaded.
            _context.TaskManager.Execute(
                new Operation<HiLevelLogEntry[]>(
                    SimpleLocalizerMixin.Loc("Loading feed"),
                    _infrastructureService.GetHiLevelLogEntriesAsync(new HiLevelLogRequest
                    {
                        EntityType = _entityType,
                        EntityId = _entityId,
                        Limit = 300
                    }),
                    false),
                DataLoaded);
        }

        private string[] _subsystems;
        public string[] Subsystems
        {
            get { return _subsystems; }
            set
            {
                _subsystems = value;
                OnPropertyChanged(()=>Subsystems);
            }
        }

        private ObservableCollection<LogItemViewModel> _items;
        public ObservableCollection<LogItemViewModel> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                OnPropertyChanged(()=>Items);
                OnPropertyChanged(()=>Title);
            }
        }

        private NamedCommand _cmdRefresh;
        public NamedCommand CmdRefresh
        {
            get
            {
                return _cmdRefresh ?? (_cmdRefresh = new NamedCommand(SimpleLocalizerMixin.Loc("Refresh"), new DelegateCommand(CmdRefreshExecute))
                    .WithIcon("\uF021", false));
            }
        }

        private NamedCommand _cmdAddComment;
        public NamedCommand CmdAddComment
        {
            get
            {
                return _cmdAddComment ?? (_cmdAddComment = new NamedCommand(SimpleLocalizerMixin.Loc("Add comment"), new DelegateCommand(CmdAddCommentExecute, CmdAddCommentCanExecute))
                    .WithIcon("\uF0E5", true)
                    .WithKind(CommandKind.Important)
                    .WithExecutePermissions(TorvitroPermission.HiLeveLog_Create));
            }
        }

        private NamedCommand _cmdDeleteComment;
        public NamedCommand CmdDeleteComment
        {
            get
            {
                // The command parameter is the feed item (one session group) whose comment is
                // being deleted.
                return _cmdDeleteComment ?? (_cmdDeleteComment = new NamedCommand(SimpleLocalizerMixin.Loc("Delete comment"), new DelegateCommand<LogItemViewModel>(CmdDeleteCommentExecute))
                    .WithIcon("\uF00D", true)
                    .WithExecutePermissions(TorvitroPermission.HiLeveLog_Create));
            }
        }

        private void CmdDeleteCommentExecute(LogItemViewModel obj)
        {
            // Only the first Comment-level entry in the group is affected; a group with no comment
            // does nothing and shows no dialog.
            var entry = obj.Entries.FirstOrDefault(e => e.Level == LogLevel.Comment)?.Model;
            if (entry != null)
            {
                var result = _context.ModalDialogService.ShowDialog(new ConfirmDialogViewModel(SimpleLocalizerMixin.Loc("Delete comment?"), SimpleLocalizerMixin.Loc("Are use sure you would like to delete comment?"), SimpleLocalizerMixin.Loc("Delete"), SimpleLocalizerMixin.Loc("Cancel")));
                if (result == true)
                {
                    // Deletion is a soft delete: the entry is flagged and sent back through the
                    // same create-or-update call, then the feed reloads.
                    entry.IsDeleted = true;
                    _context.TaskManager.Execute(new Operation(SimpleLocalizerMixin.Loc("Deleting comment"), _infrastructureService.HiLevelLogCreateOrUpdateAsync(entry), false), Reload);
                }
            }
        }

        private void CmdAddCommentExecute()
        {
            NewEntry.Message = _comment;
            // Each added comment gets a fresh GUID session, replacing any session copied from the
            // context, so it forms its own group in DataLoaded.
            NewEntry.Model.Session = Guid.NewGuid().ToString();
            _context.TaskManager.Execute(new Operation(SimpleLocalizerMixin.Loc("Adding comment"), _infrastructureService.HiLevelLogCreateOrUpdateAsync(NewEntry.Model), false), () =>
            {
                // After the save finishes, a new pending entry is built and the text is cleared,
                // which also disables the add command again through the Comment setter.
                NewEntry = CreateNewEntry();
                Comment = null;
                Reload();
            });
        }

        private bool CmdAddCommentCanExecute()
        {
            // For example, comment "ok" with type set and id "42" enables the button, while id
            // null or "0" (an unsaved entity) disables it.
            return !string.IsNullOrEmpty(_comment) && !string.IsNullOrEmpty(_entityType) && !string.IsNullOrEmpty(_entityId) && _entityId != "0";
        }

        private void CmdRefreshExecute()
        {
            Reload();
        }

        private void DataLoaded(HiLevelLogEntry[] data)
        {
            // Subsystem names come from the loaded entries, with duplicates removed.
            Subsystems = data.Select(d => d.Subsystem).Distinct().ToArray();
            // One LogItemViewModel is created for each distinct Session value, holding all of that
            // session's entries.
            Items = new ObservableCollection<LogItemViewModel>(data.GroupBy(d => d.Session).Select(d => new LogItemViewModel(_context, d.ToArray())).ToArray());
        }

        private NewLogEntryViewModel _newEntry;
        public NewLogEntryViewModel NewEntry
        {
            // Created lazily, so reading NewEntry before any context gives an entry with null
            // entity type and id.
            get { return _newEntry ?? (_newEntry = CreateNewEntry()); }
            set
            {
                _newEntry = value;
                OnPropertyChanged(()=>NewEntry);
            }
        }

        private string _comment;
        public string Comment
        {
            get { return _comment; }
            set
            {
                _comment = value;
                OnPropertyChanged(()=>Comment);
                CmdAddComment.RaiseCanExecuteChanged();
            }
        }

        private NewLogEntryViewModel CreateNewEntry()
        {
            var model = new HiLevelLogEntry
            {
                EntityType = _entityType,
                EntityId = _entityId,
                UserLogin = ((QuircoPrincipal)_context.SecurityContext.CurrentPrincipal).Identity.Name
            };

            if (_sessionId.HasValue)
            {
                model.Session = _sessionId.ToString();
            }

            return new NewLogEntryViewModel(model, _context);
        }
    }
}
