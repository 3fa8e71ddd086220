/*
 * Wraps one service-release record as a grid row, exposing its guests, service item and variant,
 * point of sale, room and counts. Guests, service item and variant are built on first read and
 * kept in fields. The service item and variant are found by searching the shared dictionaries for
 * the record's variant id. Room, Count and ReleasedCount write through to Model and raise change
 * notification only when the value differs. IsComplete is derived from the two counts and tagged
 * as affected by both.
 */
using System.Linq;
using Torvitro.HMS.BL.Contracts.ServiceItems;
using Torvitro.HMS.Desktop.BookingScheduler;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.PropertyModule.ServiceControl
{
    public sealed class ServiceControlItemViewModel : ContextAwareViewModel<ServiceItemReleaseFactDto>
    {
        private ServiceItemVariantViewModel _serviceItemVariant;
        private Common.Booking.Quotas.Bookings.ReservationGuestViewModel[] _guests;
        private ServiceItemViewModel _serviceItem;

        public ServiceControlItemViewModel(ViewModelContext context,
            ServiceItemReleaseFactDto model)
            : base(context)
        { 
            UpdateModel(model);
        }

        #region Properties
        public Common.Booking.Quotas.Bookings.ReservationGuestViewModel[] Guests
        {
            get
            {
                // Built once and cached, so later changes to Model.Guests are not picked up. Only
                // the first guest's reservation carries Model.Tags. With three guests, index 0
                // gets the tags and indexes 1 and 2 get null.
                return _guests ?? (_guests = Model.Guests
                        .Select((g, index) => new Common.Booking.Quotas.Bookings.ReservationGuestViewModel(
                            new BL.Contracts.Booking.ReservationDto {SerializedTags = index == 0 ? Model.Tags : null}, g,
                            Context))
                        .ToArray());
            }
        }

        public string GuestsString
        {
            get { return string.Join(System.Environment.NewLine, Guests.Select(x => x.GuestName)); }
        }

        public ServiceItemViewModel ServiceItem
        {
            get
            {
                // Picks the first service item owning a variant with the record's variant id. A
                // null result is not cached, so a failed lookup reruns on every read.
                return _serviceItem ?? (_serviceItem = Dictionaries.ServiceItem
                    .FirstOrDefault(si =>
                        si.ServiceVariants.Any(v => v.Id == this.Model.ServiceItemVariantId)));
            }
        }

        public ServiceItemVariantViewModel ServiceItemVariant
        {
            get
            {
                // Flattens every item's variants and takes the first id match. As with
                // ServiceItem, a miss leaves the field null and the search repeats next time.
                return _serviceItemVariant ?? (_serviceItemVariant = Dictionaries.ServiceItem
                    .SelectMany(si => si.ServiceVariants)
                    .FirstOrDefault(v => v.Id == Model.ServiceItemVariantId));
            }
        }

        public PointOfSaleViewModel PointOfSale
        {
            get { return Dictionaries.PointOfSale.Get(Model.PointOfSaleId); }
        }

        public RoomViewModel Room
        {
            get { return Dictionaries.Room.Get(Model.RoomId); }
            set
            {
                // Assigning null always clears RoomId and notifies, even if it is already null. A
                // non-null room notifies only when its id differs.
                if (value == null || Model.RoomId != value.Id)
                {
                    Model.RoomId = value?.Model.Id;
                    OnPropertyChanged();
                }
            }
        }

        public string GenericNo
        {
            get { return Model.FolioGenericNo; }
        }

        public OpenDateRange DateRange
        {
            get { return Model.DateRange; }
        }

        public decimal Count
        {
            get { return Model.Count; }
            set
            {
                // Returning early on an equal value keeps IsComplete and bound views from being
                // notified needlessly.
                if (Model.Count == value)
                {
                    return;
                }

                Model.Count = value;
                OnPropertyChanged();
            }
        }

        public decimal ReleasedCount
        {
            get { return Model.ReleasedCount; }
            set
            {
                if (Model.ReleasedCount == value)
                {
                    return;
                }

                Model.ReleasedCount = value;
                OnPropertyChanged();
            }
        }

        [AffectedByProperties(nameof(Count), nameof(ReleasedCount))]
        public bool IsComplete
        {
            // Count 3 with ReleasedCount 3 or 4 gives true, 2 gives false. A Count of 0 is always
            // complete.
            get { return ReleasedCount >= Count; }
        }
        #endregion Properties
    }
}
