/*
 * Exposes a single localized Help command that opens help through HelpProvider.
 */
using Prism.Commands;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.WPF.Help;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Views
{
    public class HelpViewModel : ViewModel
    {
        private NamedCommand _cmdHelp;

        public NamedCommand CmdHelp
        {
            get
            {
                // The command is created on first read and then cached, so every binding gets the
                // same instance.
                return _cmdHelp ?? (_cmdHelp = new NamedCommand("Help".Loc(), new DelegateCommand(CmdHelpExecute))
                    .WithIcon("\uF059", false));
            }
        }

        private void CmdHelpExecute()
        {
            HelpProvider.OpenHelp();
        }
    }
}
