// Stand-in for the Quirco WPF library: the hot keys registered by the open views, bound in the
// main window.
using System.Windows;
using System.Windows.Input;

namespace Quirco.Common.WPF.HotKeys
{
    public class HotKeyGlobalRegistry
    {
        /// <summary>
        /// Modifiers that, held with a command's key, run a main command of the active view.
        /// </summary>
        public const ModifierKeys MainCommandsModifiers = ModifierKeys.Control;

        public void Register(KeyGesture gesture, ICommand command)
        {
            // The gesture pressed in the main window runs the command when it can execute.
            Application.Current?.MainWindow?.InputBindings.Add(new KeyBinding(command, gesture));
        }
    }
}
