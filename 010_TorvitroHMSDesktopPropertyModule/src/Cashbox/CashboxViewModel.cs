using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.ExternalDevices;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Cashbox
{
    /// <summary>
    /// The cashbox section: the fiscal printers of this workstation, each with its cash and report
    /// commands; the first printer is picked at the start.
    /// </summary>
    public class CashboxViewModel : ViewModel
    {
        private WorkstationFiscalPrinter _selectedPrinter;

        /// <summary>
        /// With updateStatus the printers are asked for their state at once; otherwise only when
        /// the user refreshes.
        /// </summary>
        public CashboxViewModel(ViewModelContext context, bool updateStatus)
        {
            Printers = context.CurrentWorkstation.FiscalPrinters;
            SelectedPrinter = Printers.FirstOrDefault();
            if (updateStatus)
            {
                foreach (var printer in Printers)
                    printer.CmdRefreshStatus.Execute();
            }
        }

        public List<WorkstationFiscalPrinter> Printers { get; }

        public WorkstationFiscalPrinter SelectedPrinter
        {
            get { return _selectedPrinter; }
            set
            {
                _selectedPrinter = value;
                OnPropertyChanged(nameof(SelectedPrinter));
            }
        }
    }
}
