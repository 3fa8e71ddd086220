/*
 * Code-behind that opens a file picker limited to 1C bank statement .txt files and, when the user
 * confirms, passes the chosen path to the view model's FileName.
 */
using System.Windows;
using Microsoft.Win32;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.Common.Accounting.BankExchangeImport {

    public partial class BankExchangeImportView : ActivatableUserControl {

        public BankExchangeImportView() { InitializeComponent(); }

        private void ButtonEdit_DefaultButtonClick(object sender, RoutedEventArgs e) {
            var dialog = new OpenFileDialog { Filter = "Банковская выписка 1С (*.txt)|*.txt" };
            // Only an explicit confirmation (true) sets the path. Cancelling leaves FileName
            // unchanged.
            if (dialog.ShowDialog() == true)
                ((BankExchangeImportViewModel) DataContext).FileName = dialog.FileName;
        }
    }
}
