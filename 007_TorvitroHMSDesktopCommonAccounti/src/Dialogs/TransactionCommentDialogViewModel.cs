/*
 * Lets the user edit a transaction's comment in a modal dialog. The dialog edits a local copy
 * taken at construction. Only when it closes with a true result, from the OK button, is the copy
 * written back to the transaction. Cancel closes with false and leaves the transaction unchanged.
 */
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs {

    public class TransactionCommentDialogViewModel : BaseModalDialogViewModel<bool?> {

        private string _comment;

        private readonly TransactionViewModel _transaction;

        public TransactionViewModel Transaction { get => _transaction; }

        public string Comment {
            get => _comment;
            set {

                _comment = value;
                OnPropertyChanged(nameof(Comment));
            }
        }

        public TransactionCommentDialogViewModel(TransactionViewModel transaction)
            : base(Loc("Transaction details")) {

            _transaction = transaction;
            _comment = transaction.Comment;

            WithButton(Loc("OK"), true, CommandKind.Creating, false, true);
            WithButton(Loc("Cancel"), false, CommandKind.Normal, false, false);
        }

        protected override void CmdCloseDialogExecute(bool? result) {

            // Both null and false results discard the edit.
            if (result == true) {

                _transaction.Comment = Comment;

            }

            base.CmdCloseDialogExecute(result);
        }
    }
}
