// Stand-in for the Quirco WPF library: the hot keys registered by the open views.
using System.Collections.Generic;
using System.Windows.Input;

namespace Quirco.Common.WPF.HotKeys
{
    public class HotKeyGlobalRegistry
    {
        /// <summary>
        /// Modifiers that, held with a command's key, run a main command of the active view.
        /// </summary>
        public const ModifierKeys MainCommandsModifiers = ModifierKeys.Control;

        private readonly Dictionary<KeyGesture, ICommand> _commands = new Dictionary<KeyGesture, ICommand>();

        public void Register(KeyGesture gesture, ICommand command)
        {
            _commands[gesture] = command;
        }
    }
}
