/*
 * Row view model for one rate, wrapping a RoomPricingByRate and turning each of its
 * RoomPricingForRoomType details into a RoomRateCell on first access. Each cell gets the
 * dictionaries, this row and the rates view model's ConvertToLocalCurrency, and is then passed
 * back to BookingRatesViewModel.UpdateCell before joining the collection. OnModelUpdated replaces
 * a null Details list with an empty one so Details can always enumerate it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Rates;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Common.Booking.RoomAndRates
{
    public sealed class RoomRateRow : ViewModel<RoomPricingByRate>
    {
        private readonly ViewModelContext _context;
        private readonly BookingRatesViewModel _ratesViewModel;

        private ObservableCollection<RoomRateCell> _details;

        public RoomRateRow(BookingRatesViewModel ratesViewModel, ViewModelContext context, RoomPricingByRate model)
        {
            _ratesViewModel = ratesViewModel;
            _context = context;
            UpdateModel(model);
        }

        public long RateId => Model.RateId;
        public RateViewModel Rate => _context.Dictionaries.Rate.Get(Model.RateId);
        [UiAspect]
        public bool IsPrioritized => Model.IsPrioritized;

        [ChildViewModel]
        public ObservableCollection<RoomRateCell> Details
            =>
                _details ??
                (_details =
                    new ObservableCollection<RoomRateCell>(Model.Details.Select(BuildRoomRateCell)));

        private RoomRateCell BuildRoomRateCell(RoomPricingForRoomType m)
        {
            var cell = new RoomRateCell(_context.Dictionaries, this, m, _ratesViewModel.ConvertToLocalCurrency); 
            // UpdateCell runs before the cell is returned, so it has been through the rates view
            // model before appearing in Details.
            _ratesViewModel.UpdateCell(this,cell);
            return cell;
        }

        protected override void OnModelUpdated()
        {
            base.OnModelUpdated();

            // Without this, the Select in Details would fail on a model with no details.
            if (Model.Details == null)
                Model.Details = new System.Collections.Generic.List<RoomPricingForRoomType>();
        }
    }
}
