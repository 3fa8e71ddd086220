/*
 * Lets the user pick one of the given printers, with the first one preselected, or null for an
 * empty list. A button returning true and a cancel button returning false close the dialog.
 */
using System.Collections.Generic;
using System.Linq;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.ExternalDevices
{
    /// <summary>
    /// Выбор фискального регистратора, когда подходят несколько
    /// </summary>
    public class FiscalPrinterSelectionDialogViewModel : BaseModalDialogViewModel<bool?>
    {
        private WorkstationFiscalPrinter _selectedPrinter;

        public FiscalPrinterSelectionDialogViewModel(List<WorkstationFiscalPrinter> printers)
            : base("Select fiscal printer".Loc())
        {
            Printers = printers;
            _selectedPrinter = printers.FirstOrDefault();
            WithButton("Select".Loc(), true, CommandKind.Primary, false, true);
            WithButton("CmdCancel".Loc(), false, CommandKind.Cancel, true);
        }

        public List<WorkstationFiscalPrinter> Printers { get; }

        public WorkstationFiscalPrinter SelectedPrinter
        {
            get { return _selectedPrinter; }
            set
            {
                _selectedPrinter = value;
                OnPropertyChanged(nameof(SelectedPrinter));
                // Commands are re-evaluated so that the true button follows whether a printer is
                // selected.
                InvalidateCommands();
            }
        }

        protected override bool CmdCloseDialogCanExecute(bool? result)
        {
            // Closing with true needs a selected printer; any other result can always close.
            return result != true || SelectedPrinter != null;
        }
    }
}
