/*
 * Holds the totals cell of one night in the share grid. The stay price is fixed when the cell is
 * built and is wrapped with the dictionaries and the currency id so it can be shown as money. The
 * share coefficient starts null and is assigned afterwards.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Split.Share
{
    /// <summary>
    /// Totals of one night: the sum of the shares and the stay price of the night.
    /// </summary>
    public sealed class ShareEditorFooterCell : ViewModel, IShareEditorCell
    {
        private Fraction _paymentsShareCoefficient;

        public ShareEditorFooterCell(DictionaryRegistry dictionaries, bool earlyInLateOut, decimal stayPrice, long? currencyId)
        {
            EarlyInLateOut = earlyInLateOut;
            StayPrice = new MoneyViewModel(dictionaries, stayPrice, currencyId);
        }

        public Fraction PaymentsShareCoefficient
        {
            get { return _paymentsShareCoefficient; }
            set
            {
                _paymentsShareCoefficient = value;
                // Notifies on every assignment, with no equality check, so a bound footer redraws
                // for each new sum.
                OnPropertyChanged();
            }
        }

        public MoneyViewModel StayPrice { get; }

        public bool EarlyInLateOut { get; }
    }
}
