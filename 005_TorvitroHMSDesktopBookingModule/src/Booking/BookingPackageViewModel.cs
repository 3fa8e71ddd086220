/*
 * Wraps a reservation timeline package for display. It turns the package's non-deleted service
 * items into item view models and, once in the constructor, totals their prices, included tax and
 * report-card corrections. The totals are fixed after construction. Amount and CorrectionAmount
 * lazily wrap them with the first item's currency, and Package is looked up from the dictionaries
 * on first read and then cached.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.BookingModule.Booking.Timelines;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.BookingModule.Booking
{
    public sealed class BookingPackageViewModel : ContextAwareViewModel<ReservationTimelinePackage>
    {
        private readonly BookingTimelineItemViewModel _timeline;
	    private MoneyViewModel _amount;
	    private MoneyViewModel _correctionAmount;
        
        private PackageViewModel _package;
        public MoneyViewModel Amount
        {
            // Built on first read from the sums set in the constructor; with no items the sum
            // stays 0 and the currency null.
            get { return _amount ?? (_amount = new MoneyViewModel(Dictionaries, _sum, _currencyId)); }
        }

        public MoneyViewModel CorrectionAmount
        {
            get { return _correctionAmount ?? (_correctionAmount = new MoneyViewModel(Dictionaries, _correctionSum, _currencyId)); }
        }

        public int? DayNo
        {
            get { return Model.DayNo; }
            set 
            {
                if (Model.DayNo == value) return;

                Model.DayNo = value;
                OnPropertyChanged(() => DayNo);
            }
        }
        public PackageViewModel Package
        {
            // Cached after the first lookup, so a later change to Model.PackageId is not picked
            // up.
            get { return _package ?? (_package = Dictionaries.Package.Get(Model.PackageId)); }
        }
        
        private List<BookingTimelineServiceItemViewModel> _items;
        public List<BookingTimelineServiceItemViewModel> Items
        {
            get
            {
                // Built once; stays null while Model.ServiceItems is null, and deleted service
                // items are skipped.
                if (_items == null && Model.ServiceItems != null)
                    _items = Model.ServiceItems.Where(si => !si.IsDeleted).Select(si =>
                        new BookingTimelineServiceItemViewModel(_timeline, si, Dictionaries)).ToList();

                return _items;
            }
        }

        private readonly decimal _sum;
		private readonly decimal _correctionSum;
		private readonly long? _currencyId;

	    public decimal IncludedTaxAmount { get; }
	    public decimal CorrectionIncludedTaxAmount { get; }
        
        public BookingPackageViewModel(BookingTimelineItemViewModel timeline, ReservationTimelinePackage model, ViewModelContext context)
            : base(context)
        {
            _timeline = timeline;

            // Must run before Items is read, because Items builds its list from
            // Model.ServiceItems.
            UpdateModel(model);

            if (Items != null && Items.Any())
            {
                // For example, an item priced 100 with Count 3 and one priced 50 with Count 2 give
                // 300 + 100 = 400.
                _sum = Items.Sum(si => si.LocalPrice.Amount * si.Count);
                IncludedTaxAmount = Items.Sum(si => si.IncludedTaxAmount * si.Count);

                //report card (positive correction)
                IncludedTaxAmount += Items.Where(si => !si.Model.IsDeleted && si.Model.Transactions != null).SelectMany(si => si.Model.Transactions
                    .Where(t => !t.IsDeleted && t.CorrectionKind == CorrectionKind.ReportCard && t.LocalCurrencyAmount > 0))
                    .Sum(t => t.IncludedTaxAmount);

                // Only the first item's currency is read, and it is used for both Amount and
                // CorrectionAmount.
                _currencyId = Items.First().LocalPrice.CurrencyId;

                // Only negative report-card amounts are summed, so this is zero or negative;
                // transactions of -20 and -5 give -25.
                _correctionSum = Items.Where(si => !si.Model.IsDeleted && si.Model.Transactions != null).SelectMany(si => 
					si.Model.Transactions)
                    .Where(t => !t.IsDeleted && t.CorrectionKind == CorrectionKind.ReportCard && t.LocalCurrencyAmount < 0)
                    .Sum(t => t.LocalCurrencyAmount);

                CorrectionIncludedTaxAmount = Items.Where(si => !si.Model.IsDeleted && si.Model.Transactions != null).SelectMany(si =>
                        si.Model.Transactions)
                    .Where(t => !t.IsDeleted && t.CorrectionKind == CorrectionKind.ReportCard && t.LocalCurrencyAmount < 0)
                    .Sum(t => t.IncludedTaxAmount);

            }
        }
    }
}
