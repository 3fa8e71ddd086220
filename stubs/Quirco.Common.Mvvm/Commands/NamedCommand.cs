// Stand-in for the Quirco MVVM framework: a command with a caption, icon, tool tip, kind, hot key
// and the permissions needed to see or run it, wrapping the command that does the work.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Dialogs;
using Quirco.Common.Infrastructure.Security;

namespace Quirco.Common.Mvvm.Commands
{
    public class NamedCommand : INamedCommand
    {
        private readonly ICommand _command;
        private readonly List<Permission> _executePermissions = new List<Permission>();
        private readonly List<List<Permission>> _executePermissionGroups = new List<List<Permission>>();
        private readonly List<Permission> _viewPermissions = new List<Permission>();

        public NamedCommand(string key, ICommand command)
        {
            Name = key;
            _command = command;
            if (_command != null)
                _command.CanExecuteChanged += (s, e) => RaiseCanExecuteChanged();
        }

        /// <summary>
        /// A command run with a fixed parameter when it is executed without one.
        /// </summary>
        public NamedCommand(string key, ICommand command, object commandParameter)
            : this(key, command)
        {
            _commandParameter = commandParameter;
        }

        private readonly object _commandParameter;

        public string Name { get; set; }

        public string Icon { get; private set; }

        public bool IsIconOnly { get; private set; }

        public bool IsIconBackgroundTransparent { get; private set; }

        public bool NameForClipboard { get; private set; } = true;

        public string ToolTip { get; set; }

        public CommandKind Kind { get; private set; }

        /// <summary>
        /// The kind, settable in an object initializer; the same as WithKind.
        /// </summary>
        public CommandKind CommandKind
        {
            get { return Kind; }
            set { Kind = value; }
        }

        public bool IsDefault { get; set; }

        public Key? HotKey { get; private set; }

        /// <summary>
        /// Shown as the button that opens more options (extended search...).
        /// </summary>
        public bool IsExtender { get; private set; }

        public bool IsCollapsed { get; private set; }

        public bool IsNarrow { get; private set; }

        public bool IsCompact { get; private set; }

        public IList<ModifierKeys> HotKeyModifiers { get; private set; } = new List<ModifierKeys>();

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// transparentBackground draws the icon without the button's background.
        /// </summary>
        public NamedCommand WithIcon(string icon, bool nameForClipboard = true, bool transparentBackground = false)
        {
            Icon = icon;
            NameForClipboard = nameForClipboard;
            IsIconBackgroundTransparent = transparentBackground;
            return this;
        }

        /// <summary>
        /// The icon given by its glyph code in the icon font.
        /// </summary>
        public NamedCommand WithIcon(int glyph, bool nameForClipboard = true)
        {
            return WithIcon(((char)glyph).ToString(), nameForClipboard);
        }

        public NamedCommand WithIconOnly()
        {
            IsIconOnly = true;
            return this;
        }

        public NamedCommand AsExtender()
        {
            IsExtender = true;
            return this;
        }

        public NamedCommand AsCollapsed(bool isCollapsed = true)
        {
            IsCollapsed = isCollapsed;
            return this;
        }

        public NamedCommand AsNarrow()
        {
            IsNarrow = true;
            return this;
        }

        public NamedCommand AsCompact()
        {
            IsCompact = true;
            return this;
        }

        public NamedCommand WithToolTip(string toolTip)
        {
            ToolTip = toolTip;
            return this;
        }

        public NamedCommand WithKind(CommandKind kind)
        {
            Kind = kind;
            return this;
        }

        public NamedCommand WithDefaultFlag(bool isDefault = true)
        {
            IsDefault = isDefault;
            return this;
        }

        public NamedCommand WithHotKey(Key key, ModifierKeys modifiers = ModifierKeys.None)
        {
            return WithHotKey(key, new[] { modifiers });
        }

        public NamedCommand WithHotKey(Key key, ModifierKeys[] modifiers)
        {
            HotKey = key;
            HotKeyModifiers = modifiers.ToList();
            return this;
        }

        /// <summary>
        /// Every permission given is required to run the command.
        /// </summary>
        public NamedCommand WithExecutePermissions(params Permission[] permissions)
        {
            // No permission list (null) means none is required.
            if (permissions != null)
                _executePermissions.AddRange(permissions);
            RaiseCanExecuteChanged();
            return this;
        }

        /// <summary>
        /// At least one permission of the group is required to run the command.
        /// </summary>
        public NamedCommand WithExecutePermissionGroups(IEnumerable<Permission> permissions)
        {
            _executePermissionGroups.Add(permissions.ToList());
            RaiseCanExecuteChanged();
            return this;
        }

        public NamedCommand WithViewPermissions(params Permission[] permissions)
        {
            _viewPermissions.AddRange(permissions);
            return this;
        }

        public bool CanExecute(object parameter)
        {
            parameter = parameter ?? _commandParameter;
            return _command != null && _command.CanExecute(parameter)
                && _executePermissions.All(IsPermitted)
                && _executePermissionGroups.All(g => g.Any(IsPermitted));
        }

        public bool CanExecute()
        {
            return CanExecute(null);
        }

        public void Execute(object parameter)
        {
            parameter = parameter ?? _commandParameter;
            if (CanExecute(parameter))
                _command.Execute(parameter);
        }

        public void Execute()
        {
            Execute(null);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Asks the current principal whether the permission is granted; with no principal
        /// signed in nothing is granted.
        /// </summary>
        private static bool IsPermitted(Permission permission)
        {
            var principal = Thread.CurrentPrincipal as QuircoPrincipal;
            return principal != null && principal.CheckPermission(permission) == PermissionEvaluationResult.Allow;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
