// Stand-in for the Quirco MVVM framework: a view model shown in a modal dialog window.
using System;
using System.Collections.ObjectModel;
using Quirco.Common.Mvvm.Commands;

namespace Quirco.Common.Mvvm.Dialogs
{
    public interface IBaseModalDialogViewModel
    {
        string Title { get; }

        ObservableCollection<NamedCommand> MainCommands { get; }

        /// <summary>
        /// Raised when the dialog asks its window to close.
        /// </summary>
        event EventHandler CloseRequested;

        /// <summary>
        /// Called by the window when the user closes it without a button.
        /// </summary>
        void CloseByUser();
    }
}
