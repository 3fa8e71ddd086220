/*
 * Groups several log entries into one displayed row. Date, workstation, subsystem and author come
 * from the first entry, and the row's level is the highest level among all entries. The author is
 * found by matching the first entry's login against the user dictionary in the shared context. The
 * first entry's login is also compared with the current principal to decide deletion.
 */
using System;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.HiLevelLog;
using Quirco.Common.Infrastructure.Formatting;
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.HiLevelLog
{
    public class LogItemViewModel : ViewModel
    {
        private readonly ViewModelContext _context;

        /// <summary>
        /// Must hold at least one entry: most properties index Entries[0] directly.
        /// </summary>
        public LogEntryViewModel[] Entries { get; }

        public DateTime Date
        {
            get { return Entries[0].Date; }
        }

        public string Workstation
        {
            get { return Entries[0].Model.Workstation; }
        }

        public string Subsystem
        {
            get { return Entries[0].Subsystem; }
        }

        public string DateReadable
        {
            get { return Entries[0].Date.AsHumanReadable(); }
        }

        public LogLevel Level
        {
            // Max uses LogLevel's enum ordering, so one higher-level entry lifts the level of the
            // whole row.
            get { return Entries.Max(e => e.Level); }
        }

        public Dictionaries.ViewModels.UserViewModel Author
        {
            // Searches the full user dictionary, not only active users, and returns null when no
            // login matches.
            get { return _context.Dictionaries.User.FirstOrDefault(u => u.Login == Entries[0].Model.UserLogin); }
        }

        public LogItemViewModel(ViewModelContext context, HiLevelLogEntry[] entries)
        {
            _context = context;
            // Each raw entry is wrapped once here, so the child view models are fixed for this
            // row's lifetime.
            Entries = entries.Select(e => new LogEntryViewModel(e)).ToArray();
        }

        /// <summary>
        /// Only comment rows can be deleted: by the entry's own author holding the create right, or
        /// by anyone holding the modify right. The &amp;&amp; binds tighter than ||, which gives
        /// this grouping.
        /// </summary>
        public bool CanDelete => 
                Level == LogLevel.Comment
                && (
                    ((QuircoPrincipal)_context.SecurityContext.CurrentPrincipal).CheckPermission(TorvitroPermission.HiLeveLog_Create) ==
                             PermissionEvaluationResult.Grant &&
                    Entries[0].Model.UserLogin == ((QuircoPrincipal) _context.SecurityContext.CurrentPrincipal).Identity.Name ||
                    ((QuircoPrincipal) _context.SecurityContext.CurrentPrincipal).CheckPermission(TorvitroPermission.HiLeveLog_Modify) ==
                             PermissionEvaluationResult.Grant
                 );
            
    }
}
