// Stand-in for the Quirco MVVM framework: a view model shown in a modal dialog window, with the
// commands shown as its buttons; the dialog closes when CmdClosedExecuted is raised. A dialog that
// has a Title property gives the window its caption.
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Quirco.Common.Mvvm.Dialogs
{
    public interface IBaseModalDialogViewModel
    {
        IEnumerable<ICommand> MainCommands { get; }

        event EventHandler CmdClosedExecuted;
    }
}
