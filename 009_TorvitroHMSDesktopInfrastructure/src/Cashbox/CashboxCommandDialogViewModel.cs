/*
 * Modal dialog that holds a decimal amount for a cashbox command. When the user confirms, it hands
 * itself to an action supplied by the caller, which can then read Amount and carry out the
 * command.
 */
using System;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Cashbox
{
    public class CashboxCommandDialogViewModel : BaseModalDialogViewModel<bool?>
    {
        private decimal _amount;
        private readonly Action<CashboxCommandDialogViewModel> _applyAction;

        public CashboxCommandDialogViewModel(string title, Action<CashboxCommandDialogViewModel> applyAction) :
            base(title)
        {
            WithButton(SimpleLocalizerMixin.Loc("Apply"), true, CommandKind.Primary, false, true);
            WithButton(SimpleLocalizerMixin.Loc("CmdCancel"), false, CommandKind.Normal, false, false);
            _applyAction = applyAction;
        }

        public decimal Amount
        {
            get => _amount;
            set
            {
                _amount = value;
                OnPropertyChanged(nameof(Amount));
            }
        }

        /// <summary>
        /// The apply action runs before the base close and only for a true result. Cancel is
        /// registered with false, so closing by Cancel skips the action.
        /// </summary>
        protected override void CmdCloseDialogExecute(bool? result)
        {
            if (result == true)
            {
                _applyAction.Invoke(this);
            }

            base.CmdCloseDialogExecute(result);
        }
    }
}
