using System.Linq;
using Torvitro.HMS.BL.Contracts.Accounting;
using Quirco.Common.Infrastructure._1cParser;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.BankExchangeImport
{
    /// <summary>
    /// Analyze reads the bank statement file and lets the server match its payments to folios;
    /// import posts the payments the user selected.
    /// </summary>
    public partial class BankExchangeImportViewModel
    {
        private void CmdAnalyzeExecute()
        {
            BankExchangeData = BankExchangeData.Load(FileName);
            Model.Items = BankExchangeData.Documents
                .Select(d => new BankExchangeImportItem { Document = d, Status = BankExchangeItemStatus.PendingAnalyze })
                .ToArray();
            _taskManager.Execute(new Operation<BankExchangeImportModel>("Analyze".Loc(), _folioServiceAsync.AnalyzeBankExchangeAsync(Model), true),
                OnModelReceived, _context.ExceptionHandler);
        }

        private void CmdImportExecute()
        {
            _taskManager.Execute(new Operation<BankExchangeImportModel>("Import selected payments".Loc(), _folioServiceAsync.ImportBankExchangeAsync(Model), true),
                OnModelReceived, _context.ExceptionHandler);
        }

        /// <summary>
        /// The server's model replaces the local one; the outgoing-payments choice is not sent, so
        /// it is kept, and without it outgoing payments are skipped.
        /// </summary>
        private void OnModelReceived(BankExchangeImportModel model)
        {
            model.ProcessOutgoingPayments = Model.ProcessOutgoingPayments;
            if (!model.ProcessOutgoingPayments && model.Items != null)
            {
                foreach (var item in model.Items.Where(i => i.IsOutgoingPayment))
                    item.Status = BankExchangeItemStatus.Skip;
            }
            UpdateModel(model);
            OnPropertyChanged(nameof(Documents));
        }
    }
}
