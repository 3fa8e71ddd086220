/*
 * Presents one day's rate for a room type as one row per possible accommodation variant.
 * GuestClassPrices generates every variant from the room type's standard guest count and the
 * active guest classes. It swaps in a matching stored detail from the model and wraps each variant
 * in a GuestClassPriceViewModel. UpdatePrices writes the wrapped details back to the model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate
{
    public class RateRecordViewModel : DictionariesAwareViewModel<RateRecord>
    {
        private readonly ViewModelContext _context;
        private RoomTypeViewModel _roomType;
        private ObservableCollection<GuestClassPriceViewModel> _guestClassPrices;

        public RateRecordViewModel(RateRecord model, DictionaryRegistry dictionaryRegistry, ViewModelContext context)
            : base(dictionaryRegistry)
        {
            _context = context;
            UpdateModel(model);
        }

        public DateTime Date
        {
            get { return Model.Date; }
        }

        public RoomTypeViewModel RoomType
        {
            // The room type is resolved from the dictionary on first access and then cached, so a
            // later change to the model's RoomTypeId is not picked up.
            get { return _roomType ?? (_roomType = Dictionaries.RoomType.Get(Model.RoomTypeId)); }
        }

        public ObservableCollection<GuestClassPriceViewModel> GuestClassPrices
        {
            get
            {
                // Built once and cached. A stored price replaces a generated variant when Equals
                // matches them, and a null model or null Prices leaves all variants empty.
                return _guestClassPrices ?? (_guestClassPrices =
                    new ObservableCollection<GuestClassPriceViewModel>(GetAllPossibleDetails(this.RoomType.StandardGuestCount, Dictionaries)
                    .Select(d => Model?.Prices?.FirstOrDefault(p => Equals(p, d)) ?? d)
                    .Select(d => new GuestClassPriceViewModel(d, Dictionaries, this._context)).ToList()));
            }
        }

        public static IEnumerable<RateRecordDetail> GetAllPossibleDetails(int standardGuestCount, DictionaryRegistry dictionaryRegistry)
        {
            //Список всех возможных вариантов проживания
            for (int i = 0; i < standardGuestCount; i++)
            {
                // Example: a standard count of 2 and one active class flagged for both main and no
                // place yields six details. They are a main place for 1 and 2 guests, an unclassed
                // extra bed, then that class on a main place, on an extra bed and without a place.
                yield return new RateRecordDetail() { Placement = PlacementEnum.MainPlacement, NumberOfGuests = i + 1 };
            }

            yield return new RateRecordDetail() { Placement = PlacementEnum.AdditionalPlacement, NumberOfGuests = 1 };

            foreach (var guestClass in dictionaryRegistry.GuestClass.Where(g => g.IsActive && g.DoSettlementOnMainPlace))
            {
                yield return new RateRecordDetail() { Placement = PlacementEnum.MainPlacement, NumberOfGuests = 1, GuestClassId = guestClass.Id};
            }

            foreach (var guestClass in dictionaryRegistry.GuestClass.Where(g => g.IsActive))
            {
                yield return new RateRecordDetail() { Placement = PlacementEnum.AdditionalPlacement, NumberOfGuests = 1, GuestClassId = guestClass.Id };
            }

            foreach (var guestClass in dictionaryRegistry.GuestClass.Where(g => g.IsActive && g.NoPlace))
            {
                yield return new RateRecordDetail() { Placement = PlacementEnum.NoPlacement, NumberOfGuests = 1, GuestClassId = guestClass.Id };
            }
        }

        public void UpdatePrices()
        {
            // Every row is passed, including variants whose price was never entered.
            this.Model.SetPrices(this.GuestClassPrices.Select(x => x.Model).ToArray());
        }
    }
}
