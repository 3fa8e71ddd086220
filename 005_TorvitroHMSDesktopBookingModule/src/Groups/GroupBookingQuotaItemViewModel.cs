/*
 * A view model for one quota item in a group booking. It collects the group's bookings that belong
 * to this item and derives active count, man-nights and actual prices from them, falling back to
 * the base values when there are none. Bookings, both prices, the client registry and the company
 * profile are built lazily on first read and cached in fields. Nothing here resets these caches,
 * so they reflect the state at first access. The company profile setter writes the profile id back
 * to the model and raises change notifications for the profile and its name.
 */
using System;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.BookingModule.BookingWizard;
using Torvitro.HMS.Desktop.ClientsModule;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.Quotas;
using Torvitro.HMS.Desktop.Common.Booking.Quotas.Bookings;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.BookingModule.Groups
{
    public class GroupBookingQuotaItemViewModel : QuotaItemViewModel
    {
        /// <summary>
        /// The parent quota. Its Bookings list is the source for this item's bookings.
        /// </summary>
        protected QuotaViewModel Quota;
        private readonly BookingModuleViewModelContext _context;
        private ReservationDtoViewModel[] _bookings;  //дополнительные бронирования, сделанные для данного квотблока
        private MoneyViewModel _actualPrice;  //фактическая стоимость бронирования, берется из бронирования, в нем из ReservationStatus 
        private MoneyViewModel _actualRatePrice;  //фактическая курсовая стоимость одного бронирования, берется из бронирования, в нем из ReservationStatus 
        private ClientsModuleAutoCompleteBoxRegistry _clientsModuleAutoCompleteBoxRegistry;

        private CompanyProfileViewModel _companyProfile;


        public GroupBookingQuotaItemViewModel(QuotaViewModel quota, QuotaItem model, BookingModuleViewModelContext context)
            : base(model, context, quota.LocalEventAggregator)
        {
            Quota = quota;
            _context = context;
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ReservationDtoViewModel[] Bookings
        {
            get
            {
                // Keeps only bookings whose shared booking points at this quota item. If Quota or
                // its Bookings is null, the result is null and is not cached, so the lookup runs
                // again on the next read.
                return _bookings ?? (_bookings = Quota?.Bookings?.Where(b => b.Model.SharedBooking.QuotaItemId == Model.Id).ToArray());
            }
        }

        public override int BookingsCount => Bookings.Count(b => b.StateIsActive);

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public override int TotalManNightsFact
        {
            get
            {
                // Rejected bookings are excluded. With no bookings at all, the base value is used.
                if (Bookings != null && Bookings.Any())
                    return Bookings.Where(b => !ReservationStatus.IsRejected(b.Status)).Sum(GetTotalManNights);
                return base.TotalManNightsFact;
            }
        }

        /// <summary>
        /// Man-nights for one booking, clipped to this item's dates and guest layout.
        /// </summary>
        private int GetTotalManNights(ReservationDtoViewModel res)
        {
            if (Model.Layout.RoomCount <= 0)
                return 0;
            // A booking range that clips to nothing (null) counts as 0 days.
            var occupyDays = res.Range.Model.LimitTo(DateRange.Model)?.SpanDays ?? 0;
            // Example: a 3-night stay for 2 guests gives 3 × 2 = 6 when charged per night, and (3
            // + 1) × 2 = 8 when charged per day.
            if (StayChargeUnit == StayChargeUnit.Day && occupyDays > 0)
                occupyDays++; //день заезда и день выезда
            // Guests are capped by this item's layout, so a booking cannot count more guests than
            // the quota item allows.
            var guestsLayout = res.Layout.Model.Limit(Layout.Model);
            int occupyGuests = guestsLayout.GetTotalGuestsCount();
            return occupyDays * occupyGuests;
        }

        public override MoneyViewModel FactPrice
        {
            get
            {
                if (_actualPrice == null)
                {
                    if (Bookings == null || !Bookings.Any())
                        _actualPrice = new MoneyViewModel(base.FactPrice);
                    else
                    {
                        // Only non-rejected bookings that have a local-currency stay amount are
                        // summed.
                        var bookings = Bookings.Where(b => b.StayLocalCurrencyAmount != null && !ReservationStatus.IsRejected(b.Status)).ToList();
                        if (!bookings.Any())
                            _actualPrice = new MoneyViewModel(Dictionaries, 0, LocalCurrencyId);
                        else
                        {
                            foreach (var booking in bookings)
                            {
                                // The first booking seeds the total with its own local amount.
                                // Later bookings without a total revenue amount are skipped.
                                if (_actualPrice == null)
                                    _actualPrice = new MoneyViewModel(booking.StayLocalCurrencyAmount);
                                else if (booking.TotalRevenueAmount != null)
                                {
                                    // Example: 100 and 150 with a matching currency give 250. On
                                    // the first currency mismatch, the total becomes zero in the
                                    // local currency and the loop stops.
                                    if (booking.TotalRevenueAmount.CurrencyId == _actualPrice.CurrencyId)
                                        _actualPrice.AddToAmount(booking.StayLocalCurrencyAmount?.Amount ?? 0);
                                    else
                                    {
                                        _actualPrice = new MoneyViewModel(Dictionaries, 0, LocalCurrencyId);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                return _actualPrice;
            }
        }

        public override MoneyViewModel FactRatePrice
        {
            get
            {
                if (_actualRatePrice == null)
                {
                    if (Bookings == null || !Bookings.Any())
                        _actualRatePrice = new MoneyViewModel(base.FactRatePrice);
                    else
                    {
                        // The filter is the same as for FactPrice, but the sum is built from
                        // StayAmount rather than the local-currency amount.
                        var bookings = Bookings.Where(b => b.StayLocalCurrencyAmount != null && !ReservationStatus.IsRejected(b.Status)).ToList();
                        if (!bookings.Any())
                            _actualRatePrice = new MoneyViewModel(Dictionaries, 0, LocalCurrencyId);
                        else
                        {
                            foreach (var booking in bookings)
                            {
                                if (_actualRatePrice == null)
                                    _actualRatePrice = new MoneyViewModel(booking.StayAmount);
                                else
                                {
                                    // The check goes through TotalRevenueAmount?.CurrencyId, so,
                                    // unlike in FactPrice, a booking with no revenue amount is not
                                    // skipped. It reaches the mismatch branch unless the ids
                                    // compare equal.
                                    if (booking.TotalRevenueAmount?.CurrencyId == _actualRatePrice.CurrencyId)
                                        _actualRatePrice.AddToAmount(booking.StayAmount?.Amount ?? 0);
                                    else
                                    {
                                        // On a mismatch, the zero takes the current booking's stay
                                        // currency rather than the local currency.
                                        _actualRatePrice = new MoneyViewModel(Dictionaries, 0, booking.StayAmount?.CurrencyId);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                return _actualRatePrice;
            }
        }

        /// <summary>Стоимость не совпадает с фактической</summary>
        public bool PriceChanged => FactPrice != null && !FactPrice.Equals(Price);

        public ClientsModuleAutoCompleteBoxRegistry ClientsModuleAutoCompleteBoxRegistry
        {

            get
            {
                // Created once from the client-module context and reused afterwards.
                return _clientsModuleAutoCompleteBoxRegistry ??
                       (_clientsModuleAutoCompleteBoxRegistry =
                           new ClientsModuleAutoCompleteBoxRegistry(_context.ToClientModuleContext()));
            }
        }

        public string CompanyProfileName => CompanyProfile?.Name;
        public CompanyProfileViewModel CompanyProfile
        {
            get
            {
                // The model's profile is wrapped only when an id is set. Otherwise null is
                // returned and the check repeats on the next read.
                if (_companyProfile == null)
                {
                    if (Model.CompanyProfileId.HasValue)
                        _companyProfile = new CompanyProfileViewModel(_context.ToClientModuleContext(),
                            Model.CompanyProfile);
                }

                return _companyProfile;
            }
            set
            {
                // Assigning the same instance is a no-op and raises no notifications.
                if (_companyProfile == value) return;
                _companyProfile = value;
                // Clearing the profile stores null, so the getter's HasValue check fails for that
                // item.
                Model.CompanyProfileId = value?.Model.Id;
                // The model keeps only the id. Its attached profile object is dropped, so it
                // cannot disagree with the new id.
                Model.CompanyProfile = null;

                OnPropertyChanged(() => CompanyProfile);
                // CompanyProfileName is derived from CompanyProfile, so it must be raised as well.
                OnPropertyChanged(() => CompanyProfileName);
            }
        }
    }
}
