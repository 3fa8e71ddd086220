// Stand-in for the Quirco Prism extensions: a command of a module's command bar, with an optional
// hot key and the permissions needed to run it.
using System;
using System.Linq;
using System.Windows.Input;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.HotKeys;
using Quirco.Common.Infrastructure.Security;

namespace Quirco.Common.Prism.Navigation.Base
{
    public abstract class BaseModuleCommand : IModuleCommand
    {
        private readonly Permission[] _requiredPermissions;

        protected BaseModuleCommand(params Permission[] requiredPermissions)
        {
            _requiredPermissions = requiredPermissions ?? new Permission[0];
        }

        public abstract string Name { get; }

        /// <summary>
        /// The glyph of the command's button; none by default.
        /// </summary>
        protected virtual string Icon => null;

        public Key? HotKey { get; private set; }

        public ModifierKeys[] HotKeyModifiers { get; private set; }

        public string HotKeyDescription { get; private set; }

        public HotKeyPositionEnum HotKeyPosition { get; private set; }

        public bool IsGlobalHotKey { get; private set; }

        /// <summary>
        /// Run instead of the command when the hot key is pressed, if given.
        /// </summary>
        public Action HotKeyAction { get; private set; }

        public event EventHandler CanExecuteChanged;

        public virtual BaseModuleCommand WithHotKey(Key hotKey, Action action = null, string description = null, HotKeyPositionEnum position = HotKeyPositionEnum.HotKeysBar, bool isGlobal = false, params ModifierKeys[] modifiers)
        {
            HotKey = hotKey;
            HotKeyAction = action;
            HotKeyDescription = description;
            HotKeyPosition = position;
            IsGlobalHotKey = isGlobal;
            HotKeyModifiers = modifiers;
            return this;
        }

        public virtual bool CanExecute(object parameter)
        {
            return _requiredPermissions.All(p => SecurityContextExtension.IsPermissionAllowed(p, null));
        }

        public abstract void Execute(object parameter);

        protected static string Loc(string key)
        {
            return SimpleLocalizer.SimpleLocalizer.Instance.GetLocalizedValue(key, System.Reflection.Assembly.GetCallingAssembly());
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
