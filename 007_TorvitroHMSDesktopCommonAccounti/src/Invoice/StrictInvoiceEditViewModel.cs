/*
 * Strict invoice editor that adds two totals over the selected transactions, in the invoice's
 * local currency and including child amounts. SumRevenue counts transactions whose code is
 * revenue, and SumPayments counts all the others. Each total is created on first read and cached.
 * After the base balance update both are cleared, so the next read recomputes them from the
 * current selection.
 */
using System.Linq;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Common.Accounting.Invoice
{
    public class StrictInvoiceEditViewModel : InvoiceEditViewModel
    {
        public StrictInvoiceEditViewModel(FolioViewModel folio, Entities.Invoice model, ViewModelContext context, Quirco.Common.Infrastructure.ModelMap modelMap)
            : base(folio, model, context, modelMap)
        {
        }

        private MoneyViewModel _sumRevenue;

        [UiAspect]
        public MoneyViewModel SumRevenue
        {
            get
            {
                // With no selection the total is 0. Selecting a revenue line of 500 and a payment
                // line of 200 gives SumRevenue 500 and SumPayments 200.
                return _sumRevenue ?? (_sumRevenue = new MoneyViewModel(
                    Dictionaries,
                    SelectedTransactions?.Where(t => t.TransactionCode.IsRevenue).Sum(st => st.LocalCurrencyAmountWithChildren) ?? 0,
                    Model.LocalCurrencyId));
            }
            set
            {
                _sumRevenue = value;
                OnPropertyChanged(() => SumRevenue);
            }
        }


        private MoneyViewModel _sumPayments;

        [UiAspect]
        public MoneyViewModel SumPayments
        {
            get
            {
                return _sumPayments ?? (_sumPayments = new MoneyViewModel(
                    Dictionaries,
                    SelectedTransactions?.Where(t => !t.TransactionCode.IsRevenue).Sum(st => st.LocalCurrencyAmountWithChildren) ?? 0,
                    Model.LocalCurrencyId));
            }
            set
            {
                _sumPayments = value;
                OnPropertyChanged(() => SumPayments);
            }
        }

        protected override void UpdateBalance()
        {
            // The base update runs first, then both cached totals are dropped, so the next read
            // reflects the same update.
            base.UpdateBalance();
            SumRevenue = null;
            SumPayments = null;
        }
    }
}
