/*
 * Turns the auto-transfer edit dialog into an add dialog by changing only its title and the
 * caption of its save button; construction and the apply action are passed to the edit dialog
 * unchanged.
 */
using System;
using System.Windows;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Prism.Commands;
using Torvitro.HMS.Shared;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;
using Quirco.Common.Mvvm.Commands;


namespace Torvitro.HMS.Desktop.Common.Accounting.AutoTransfer
{
    public class AutoTransferInstructionAddViewModel : AutoTransferInstructionEditViewModel
    {
        public AutoTransferInstructionAddViewModel(FolioViewModel folio, AutoTransferInstructionViewModel dataContext,
            Func<FolioDialogOperationViewModel<AutoTransferInstructionViewModel>, AutoTransferInstructionViewModel, Func<Exception, bool>, bool> applyAction)
            : base(folio, dataContext, applyAction)
        {
        }

        public override string Title => "Add autotransfer instruction".Loc();

        /// <summary>
        /// Overrides the base hook for the save button's caption, so the button matches the Add new
        /// command that opens this dialog.
        /// </summary>
        protected override string GetSaveCommandName()
        {
            return "Add new".Loc();
        }
    }


  
}
