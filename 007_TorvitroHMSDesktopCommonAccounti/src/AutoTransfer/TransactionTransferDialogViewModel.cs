/*
 * Specializes the auto-transfer instruction edit dialog for transferring transactions at once. It
 * hides the date fields and shows "Transfer" as the title and save command text. The constructor
 * passes the folio, instruction, apply callback and optional transaction list straight to the base
 * edit view model.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.AutoTransfer
{
    using System;
    using System.Collections.Generic;
    using Torvitro.HMS.Desktop.Common.Accounting.Folio;
    using Torvitro.HMS.Entities;
    using Quirco.SimpleLocalizer;
    public class TransactionTransferDialogViewModel : AutoTransferInstructionEditViewModel
    {
        public TransactionTransferDialogViewModel(FolioViewModel folio, AutoTransferInstructionViewModel dataContext, Func<FolioDialogOperationViewModel<AutoTransferInstructionViewModel>, AutoTransferInstructionViewModel, Func<Exception, bool>, bool> applyAction, List<Transaction> transactions = null) : base(folio, dataContext, applyAction, transactions)
        {
        }

        public override bool ShowDates
        {
            get { return false; }
        }

        public override string Title
        {
            get { return SimpleLocalizerMixin.Loc("Transfer transactions"); }
        }

        /// <summary>
        /// Returns false for every exception, whatever its type.
        /// </summary>
        protected override bool OnApplyException(Exception e)
        {
            return false;
        }

        protected override string GetSaveCommandName()
        {
            return SimpleLocalizerMixin.Loc("Transfer");
        }
    }
}
