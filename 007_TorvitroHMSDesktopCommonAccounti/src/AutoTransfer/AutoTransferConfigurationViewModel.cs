/*
 * Shows a folio's auto-transfer instructions in three lists: incoming, inherited, and the folio's
 * own editable instructions. It offers add, edit, cancel and delete commands that act on the
 * editable list. Each list wraps a collection on the Folio entity and makes one child view model
 * per instruction, all sharing the owning folio view model and the folio service. Changes to
 * instructions are made by the folio view model; this class only finds the selected item, checks
 * permissions and folio status, and opens modal dialogs. Changing the selection in the editable
 * list re-checks whether each command can run.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Prism.Commands;

using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.AutoTransfer
{
    public sealed class AutoTransferConfigurationViewModel<TOwnerViewModel, TOwnerModel> : ContextAwareViewModel<Torvitro.HMS.Entities.Folio>, IHasCommands where TOwnerModel : IHasFolio where TOwnerViewModel : ViewModel<TOwnerModel>, IFolioOwnerViewModel<FolioViewModel>
    {
        /// <summary>
        /// The owning folio view model, which supplies the instruction factory, both permission
        /// sets and the operations every command hands its work to.
        /// </summary>
        readonly FolioWithAutoTransferViewModel<TOwnerViewModel, TOwnerModel> _folio;
        readonly IFolioServiceAsync _folioService;

        public AutoTransferConfigurationViewModel(FolioWithAutoTransferViewModel<TOwnerViewModel, TOwnerModel> folio, ViewModelContext context, IFolioServiceAsync folioService) : base(context)
        {
            _folio = folio;
            _folioService = folioService;
            // The list getters below read Model, so it is set from the owner's folio here, before
            // anything can read them.
            UpdateModel(folio.Model);
        }

        NestedObservableCollection<AutoTransferInstruction, AutoTransferInstructionViewModel> _incomingTransferInstructions;

        [ChildViewModel]
        public NestedObservableCollection<AutoTransferInstruction, AutoTransferInstructionViewModel> IncomingTransferInstructions
        {
            get
            {
                // The wrapper is built once, on first read. While the model has no incoming list
                // this returns null, and it tries again on each later read.
                if (_incomingTransferInstructions == null && Model.IncomingTransferInstructions != null)
                {
                    _incomingTransferInstructions =
                        new NestedObservableCollection<AutoTransferInstruction, AutoTransferInstructionViewModel>(
                            Model.IncomingTransferInstructions,
                            a => new AutoTransferInstructionViewModel(_folio, _folioService, a));
                }
                return _incomingTransferInstructions;
            }
        }

        NestedObservableCollection<AutoTransferInstruction, AutoTransferInstructionViewModel> _inheritedTransferInstructions;

        [ChildViewModel]
        public NestedObservableCollection<AutoTransferInstruction, AutoTransferInstructionViewModel> InheritedTransferInstructions
        {
            get
            {
                // Built once, in the same way as the incoming list; it stays null while the model
                // has no inherited instructions.
                if (_inheritedTransferInstructions == null && Model.InheritedTransferInstructions != null)
                {
                    _inheritedTransferInstructions =
                        new NestedObservableCollection<AutoTransferInstruction, AutoTransferInstructionViewModel>(
                            Model.InheritedTransferInstructions,
                            a => new AutoTransferInstructionViewModel(_folio, _folioService, a));
                }
                return _inheritedTransferInstructions;
            }
        }

        /// <summary>
        /// Both lists are null-checked because the read-only lists stay null when the model has no
        /// such collection.
        /// </summary>
        public bool HasIncomingOrInheritedTransferInstructions => (IncomingTransferInstructions != null && IncomingTransferInstructions.Any()) || (InheritedTransferInstructions != null && InheritedTransferInstructions.Any());

        NestedObservableCollection<AutoTransferInstruction, AutoTransferInstructionViewModel> _transferInstructions;

        [ChildViewModel]
        public NestedObservableCollection<AutoTransferInstruction, AutoTransferInstructionViewModel> TransferInstructions
        {
            get
            {
                // Unlike the read-only lists this one is never null: a missing model list is
                // replaced by an empty one stored on the entity, so items added through the
                // wrapper land in the Folio itself.
                if (_transferInstructions == null)
                {
                    if (Model.TransferInstructions == null)
                    {
                        Model.TransferInstructions = new List<AutoTransferInstruction>();
                    }

                    _transferInstructions =
                        new NestedObservableCollection<AutoTransferInstruction, AutoTransferInstructionViewModel>(
                            Model.TransferInstructions,
                            a => new AutoTransferInstructionViewModel(_folio, _folioService, a),
                            _folio.CreateAutoTransferInstruction);
                    // The handler is attached once, when the wrapper is built; without it, edit,
                    // cancel and delete would stay enabled or disabled as they were when the
                    // selection changed.
                    _transferInstructions.SelectedItemChanged += (sender, args) => InvalidateCommands();
                }
                return _transferInstructions;
            }
        }

        ObservableCollection<ICommand> _commands;

        [UiAspect]
        public ObservableCollection<ICommand> Commands
        {
            get
            {
                // Built on first read. InvalidateCommands also reads Commands, so a selection
                // change can be what first creates the commands.
                if (_commands == null)
                {
                    _commands = new ObservableCollection<ICommand>();
                    InitializeCommands(_commands);
                }
                return _commands;
            }
        }

        /// <summary>
        /// Counts the folio's own and inherited instructions but not incoming ones; for example, 3
        /// own, 2 inherited and no inherited list give 3 + 2 and 3 + 0 respectively. Reading
        /// TransferInstructions here can create the empty list on the model.
        /// </summary>
        public int TotalTransferInstructionsCount => TransferInstructions.Count + (InheritedTransferInstructions?.Count ?? 0);

        /// <summary>
        /// The order of the Add calls sets the order of the commands. Each command needs its
        /// folio-level execute permission in addition to its own can-execute check.
        /// </summary>
        void InitializeCommands(ObservableCollection<ICommand> commands)
        {
            commands.Add(new NamedCommand("Add new".Loc(),
                new DelegateCommand(CmdAddAutoTransferExecute, CmdAddAutoTransferCanExecute))
                .WithIcon("\uF067")
                .WithKind(CommandKind.Save)
                .WithExecutePermissions(_folio.FolioLevelAutoTransferPermissions.CmdAddPermission));

            commands.Add(new NamedCommand("CmdEdit".Loc(),
                new DelegateCommand(CmdEditAutoTransferExecute, CmdEditAutoTransferCanExecute))
                .WithIcon("\uF040")
                .WithExecutePermissions(_folio.FolioLevelAutoTransferPermissions.CmdEditPermission));

            // The command labelled Cancel annuls the selected instruction; it has no icon and no
            // kind.
            commands.Add(new NamedCommand("Cancel".Loc(),
                new DelegateCommand(CmdAnnulateExecute, CmdAnnulateCanExecute))
                .WithExecutePermissions(_folio.FolioLevelAutoTransferPermissions.CmdAnnulatePermission));

            commands.Add(new NamedCommand("Delete".Loc(),
                new DelegateCommand(CmdDeleteAutoTransferExecute, CmdDeleteAutoTransferCanExecute))
                .WithIcon("\uF014")
                .WithKind(CommandKind.Delete)
                .WithExecutePermissions(_folio.FolioLevelAutoTransferPermissions.CmdDeletePermission));
        }

        void CmdAnnulateExecute()
        {
            _folio.AnnulateAutoTransferInstruction(TransferInstructions.SelectedItem);
        }

        /// <summary>
        /// Needs a selected item that holds the instruction-level annulate permission. The
        /// folio-level permission is checked separately, through WithExecutePermissions.
        /// </summary>
        bool CmdAnnulateCanExecute()
        {
            return TransferInstructions.SelectedItem != null && TransferInstructions.SelectedItem.HasAllPermissions(_folio.InstructionLevelAutoTransferPermissions.CmdAnnulatePermission);
        }

        void InvalidateCommands()
        {
            // ToList takes a snapshot of the commands before raising the change on each one.
            Commands.OfType<NamedCommand>().ToList().ForEach(c => c.RaiseCanExecuteChanged());
        }

        bool CmdDeleteAutoTransferCanExecute()
        {
            return TransferInstructions.SelectedItem != null && TransferInstructions.SelectedItem.HasAllPermissions(_folio.InstructionLevelAutoTransferPermissions.CmdDeletePermission);
        }

        void CmdDeleteAutoTransferExecute()
        {
            _folio.DeleteAutoTransferInstruction(TransferInstructions.SelectedItem);
        }

        bool CmdEditAutoTransferCanExecute()
        {
            return TransferInstructions.SelectedItem != null && TransferInstructions.SelectedItem.HasAllPermissions(_folio.InstructionLevelAutoTransferPermissions.CmdEditPermission);
        }

        void CmdEditAutoTransferExecute()
        {
            // The edit dialog works directly on the selected item's view model, and the folio's
            // AddOrUpdate method is passed in as the apply action.
            var dlg = new AutoTransferInstructionEditViewModel(_folio, TransferInstructions.SelectedItem, _folio.AddOrUpdateAutoTransferInstruction);
            Context.ModalDialogService.ShowDialog(dlg);
        }

        bool CmdAddAutoTransferCanExecute()
        {
            // Adding is allowed only while the folio's status string equals the string form of
            // FolioStatus.Open. This does not depend on the selection, but it is only re-checked
            // when the commands are invalidated.
            return Model.Status == (string)(EntityEnum<FolioStatus>)FolioStatus.Open;
        }

        void CmdAddAutoTransferExecute()
        {
            // The folio creates the new instruction, but it is not put into TransferInstructions
            // here; it goes to the add dialog, whose apply action is the folio's AddOrUpdate.
            var at = new AutoTransferInstructionViewModel(_folio, _folioService, _folio.CreateAutoTransferInstruction());
            var dlg = new AutoTransferInstructionAddViewModel(_folio, at, _folio.AddOrUpdateAutoTransferInstruction);
            Context.ModalDialogService.ShowDialog(dlg);
        }
    }
}
