/*
 * Lets the user discount a set of folio transactions either by percentage or by absolute amount,
 * keeping both figures and the resulting total consistent. The constructor fixes the base total
 * and the currency from the selected transactions. Setting RelativeDiscount recomputes the
 * absolute sum transaction by transaction, while setting AbsoluteDiscount back-computes the
 * percentage from the total. Each setter rebuilds AmountAfterDiscount and raises change
 * notifications for the dependent properties, and confirming is blocked while the percentage lies
 * outside 0 to 100.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Prism.Commands;
using Quirco.Common.Entities.Formulas;
using Quirco.Common.Mvvm.Dialogs;

namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
    public class AddDiscountDialogViewModel : ConfirmDialogViewModel
    {
        private readonly DictionaryRegistry _dictionaries;
        private readonly ObservableCollection<TransactionViewModel> _selectedTransactions;
        private readonly CurrencyViewModel _currency;
        public decimal RelativeDiscount
        {
            get { return _relativeDiscount; }
            set
            {
                _relativeDiscount = value;
                // Each qualifying transaction's base is AmountBeforeDiscount if positive, else its
                // local with-children amount. Each share is rounded on its own by the local
                // currency rules before summing. For example, bases 150 and 50 at 10 percent give
                // 15 + 5 = 20, so the total can differ from rounding one overall product.
                _absoluteDiscount =
                    _selectedTransactions.Where(t=> t.AmountBeforeDiscount > 0m || t.LocalCurrencyAmountBeforeDiscountWithChildren > 0m)
                        .Select(t => ((t.AmountBeforeDiscount > 0m? t.AmountBeforeDiscount: t.LocalCurrencyAmountBeforeDiscountWithChildren) * value * 0.01m)
                                .Round(t.LocalCurrency.RoundTo, t.LocalCurrency.CurrencyRoundingMode)).Sum();
                OnPropertyChanged("AbsoluteDiscount");
                OnPropertyChanged("DiscountAmount");
                AmountAfterDiscount = new MoneyViewModel(_dictionaries, AmountBeforeDiscount.Amount - AbsoluteDiscount,
                    _currency?.Id);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Setting an absolute amount back-computes the percentage. With a zero
        /// AmountBeforeDiscount the percentage is set to zero.
        /// </summary>
        public decimal AbsoluteDiscount
        {
            get { return _absoluteDiscount; }
            set
            {
                _absoluteDiscount = value;
                AmountAfterDiscount = new MoneyViewModel(_dictionaries, AmountBeforeDiscount.Amount - value,
                    _currency?.Id);
                // For example, a base of 200 and an absolute discount of 30 give an after amount
                // of 170 and a percentage of 100 - 100 * 170 / 200 = 15.
                _relativeDiscount = AmountBeforeDiscount.Amount == 0m
                    ? 0m
                    : 100m - (100m * AmountAfterDiscount.Amount) / AmountBeforeDiscount.Amount;
                OnPropertyChanged("RelativeDiscount");
                OnPropertyChanged("DiscountAmount");
                OnPropertyChanged();
            }
        }

        public MoneyViewModel AmountBeforeDiscount { get; }

        public MoneyViewModel DiscountAmount => new MoneyViewModel(_dictionaries, AbsoluteDiscount, _currency?.Id);

        private MoneyViewModel _amountAfterDiscount;
        private decimal _relativeDiscount;
        private decimal _absoluteDiscount;

        public MoneyViewModel AmountAfterDiscount
        {
            // Until either discount is set the backing field is null, so this reads as a zero
            // amount in the dialog currency rather than as the base amount.
            get { return _amountAfterDiscount ?? new MoneyViewModel(_dictionaries, 0m, _currency?.Id); }
            set
            {
                _amountAfterDiscount = value;
                OnPropertyChanged();
            }
        }

        protected override bool CmdCloseDialogCanExecute(bool? arg)
        {
            // Only the confirming close (true) is checked; a cancel or a null argument may always
            // close.
            if (arg.HasValue && arg.Value)
            {
                if (RelativeDiscount < 0m || RelativeDiscount > 100m)
                {
                    return false;
                }
            }

            return true;
        }

        public AddDiscountDialogViewModel(ObservableCollection<TransactionViewModel> selectedTransactions, DictionaryRegistry dictionaries)
            : base(Loc("Apply discount to transactions"), null, Loc("Apply"), Loc("Cancel"))
        {
            _dictionaries = dictionaries;
            _selectedTransactions = selectedTransactions;

            if (_selectedTransactions.Count > 0)
            {
                // The first transaction's currency is used for every amount shown; with no
                // transactions it stays null and the money values get a null currency id.
                _currency = _selectedTransactions?.First()?.TransactionCurrency;
            }

            AmountBeforeDiscount = new MoneyViewModel(_dictionaries, _selectedTransactions.Where(t=> t.AmountBeforeDiscount > 0m || t.AmountWithChildren > 0m).Sum(t => t.AmountBeforeDiscount > 0m? t.AmountBeforeDiscount: t.LocalCurrencyAmountBeforeDiscountWithChildren), _currency?.Id);
        }
    }
}
