// Stand-in for the Quirco Prism extensions: registers the hot keys of a module's main commands
// in the global hot key registry.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Prism.Commands;
using Quirco.Common.Prism.Navigation.Base;

namespace Quirco.Common.WPF.HotKeys
{
    public static class HotKeyGlobalRegistryExtensions
    {
        /// <summary>
        /// A command with a hot key runs on its key held with its modifiers (the main commands'
        /// modifiers when it names none); its hot key action, if any, runs instead of it.
        /// </summary>
        public static void RegisterHotKeys(this HotKeyGlobalRegistry registry, IEnumerable<IModuleCommand> commands)
        {
            foreach (var command in commands.OfType<BaseModuleCommand>().Where(c => c.HotKey.HasValue))
            {
                var modifiers = command.HotKeyModifiers != null && command.HotKeyModifiers.Length > 0
                    ? command.HotKeyModifiers.Aggregate(ModifierKeys.None, (all, m) => all | m)
                    : HotKeyGlobalRegistry.MainCommandsModifiers;
                ICommand toRun = command.HotKeyAction != null ? new DelegateCommand(command.HotKeyAction) : command;
                registry.Register(new KeyGesture(command.HotKey.Value, modifiers), toRun);
            }
        }
    }
}
