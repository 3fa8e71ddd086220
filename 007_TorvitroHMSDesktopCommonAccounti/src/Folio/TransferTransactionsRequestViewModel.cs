/*
 * Wraps a transfer request for a folio, sharing that folio's context and exposing the request's
 * auto-transfer instruction as a child view model that is built lazily.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    using AutoTransfer;
    using BL.Contracts.Async;
    using BL.Contracts.Folio;
    using Infrastructure.ViewModels;

    public sealed class TransferTransactionsRequestViewModel : ContextAwareViewModel<TransferTransactionsRequest>
    {
        #region Fields

        private readonly FolioViewModel _folio;
        private readonly IFolioServiceAsync _folioService;

        private AutoTransferInstructionViewModel _autoTransferInstruction;

        #endregion Fields

        #region Constructors

        public TransferTransactionsRequestViewModel(FolioViewModel folio, IFolioServiceAsync folioService, TransferTransactionsRequest request)
            : base(folio.Context)
        {
            _folio = folio;
            _folioService = folioService;
            // Model must be set here, because the AutoTransferInstruction getter reads
            // Model.Instruction.
            UpdateModel(request);
        }

        #endregion Constructors

        #region Properties

        public AutoTransferInstructionViewModel AutoTransferInstruction
        {
            get
            {
                // Built on the first read and cached; the shown code never resets the field, so a
                // later change to Model does not rebuild it.
                return _autoTransferInstruction ?? (_autoTransferInstruction = new AutoTransferInstructionViewModel(_folio, _folioService, Model.Instruction));
            }
        }

        #endregion Properties
    }
}
