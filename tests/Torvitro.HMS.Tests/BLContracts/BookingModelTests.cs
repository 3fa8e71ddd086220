/*
 * Tests the booking contracts: BookingModel validation, the choice of currency date, guarantee
 * deposit dates, layout and folio totals, single-rate checks, and split flags, plus
 * BookingStayInfo validation, cloning and package comparison, and the timeline flags that
 * Reservation.UpdateFlags computes. The static helpers build small fixtures that the tests then
 * change. Booking gives a reservation arriving 10 March at 14:00 with a two-night, night-charged
 * stay for two adults on rate 1. D builds a March 2024 date, Shared builds a one-day shared
 * timeline, and Night builds a timeline. Every test builds fresh objects, so tests share no
 * mutable state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Booking.Services;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Xunit;

namespace Torvitro.HMS.Tests.BLContracts
{
    public class BookingModelTests
    {
        /// <summary>
        /// The arrival is at 14:00 rather than midnight, so tests can tell apart results that keep
        /// the time from results that drop it to the date.
        /// </summary>
        private static readonly DateTime Arrival = new DateTime(2024, 3, 10, 14, 0, 0);

        /// <summary>
        /// The unit argument sets only the reservation's charge-unit code. The stay range always
        /// uses StayChargeUnit.Night, so the split test varies just that code.
        /// </summary>
        private static BookingModel Booking(string unit = "N") => new BookingModel
        {
            Reservation = new Reservation { ArrivalDate = Arrival, CreatedDate = new DateTime(2024, 2, 1, 9, 30, 0), StayChargeUnit = unit, Folio = new Folio() },
            StayInfo = new BookingStayInfo { BookingDateRange = new BookingDateRange(Arrival, Arrival.AddDays(2), StayChargeUnit.Night), RateId = 1, Layout = new GuestsLayout(2, 0, 0, 0, 0, 0) }
        };

        /// <summary>
        /// Wraps packages in an otherwise empty stay, for the PackagesEquals checks.
        /// </summary>
        private static BookingStayInfo Stay(params BookingPackageModel[] packages) => new BookingStayInfo { Packages = packages };

        /// <summary>
        /// D(10, 14) is 10 March 2024 at 14:00, and D(10) is midnight of that day.
        /// </summary>
        private static DateTime D(int day, int hour = 0) => new DateTime(2024, 3, day, hour, 0, 0);

        /// <summary>
        /// The range runs from the given day to the next day. Each rate id adds one timeline, so
        /// Shared(12, 1, 2) holds two different rates. With no rate ids the list is empty, and
        /// tests can add to it.
        /// </summary>
        private static SharedTimeline Shared(int day = 10, params long[] rateIds) => new SharedTimeline
        {
            DateRange = new DateRange(D(day), D(day + 1)), Timelines = rateIds.Select(r => new ReservationTimeline { RateId = r }).ToList()
        };

        /// <summary>
        /// Defaults to an Original (regular) timeline. Tests pass EarlyCheckIn to mark a
        /// non-regular slot.
        /// </summary>
        private static ReservationTimeline Night(DateTime from, DateTime to, StayDateRangeType type = StayDateRangeType.Original) =>
            new ReservationTimeline { DateRange = new DateRange(from, to), StayType = type };

        [Fact]
        public void A_new_desk_booking_needs_a_guest_name_and_a_room()
        {
            var booking = Booking();
            // The guest-name and room checks are expected only for desk bookings; the other tests
            // leave this flag unset.
            booking.Reservation.FromDesk = true;

            var errors = booking.Validate(null).Select(r => r.ErrorMessage).ToList();

            Assert.Contains("Guest Name may not be left blank", errors);
            Assert.Contains("Please choose a room", errors);

            // Once both fields are filled, validation yields nothing, so these are the fixture's
            // only failing rules.
            booking.GuestFullName = "Ivan Petrov";
            booking.StayInfo.RoomId = 101;
            Assert.Empty(booking.Validate(null));
        }

        [Fact]
        public void Split_reservations_must_share_one_charge_unit()
        {
            var booking = Booking();
            booking.GuestFullName = "Ivan Petrov";
            // With one "H" among two "N" codes, exactly one result is expected. The guest name is
            // set first so that no other rule adds a result.
            booking.SplitReservations = new List<BookingModel> { Booking("N"), Booking("N"), Booking("H") };

            Assert.Single(booking.Validate(null));
        }

        [Fact]
        public void Currency_date_follows_folio_then_conversion_mode()
        {
            var booking = Booking();

            // Arrival mode gives 10 March at 00:00, with the 14:00 dropped. Creation mode returns
            // CreatedDate with its 09:30 kept.
            Assert.Equal(Arrival.Date, booking.GetCurrencyDate(CurrencyConvertionMode.ArrivalDateCurrency, DateTime.Today));
            Assert.Equal(booking.Reservation.CreatedDate, booking.GetCurrencyDate(CurrencyConvertionMode.CreationDateCurrency, DateTime.Today));

            // An exchange date on the folio takes precedence over either conversion mode.
            booking.Folio.CurrencyExchangeDate = new DateTime(2024, 1, 5);
            Assert.Equal(new DateTime(2024, 1, 5), booking.GetCurrencyDate(CurrencyConvertionMode.ArrivalDateCurrency, DateTime.Today));
        }

        [Fact]
        public void Guarantee_sets_the_deposit_due_date_from_its_origin_point_and_clearing_it_keeps_the_date()
        {
            var booking = Booking();

            booking.SetGuaranteeKind(new GuaranteeKind { Id = 4, PayBeforeArrivalDays = 3, OriginPoint = GuaranteeDateOriginPoint.ArrivalDate });
            // ArrivalDate origin counts back: 10 March minus 3 days is 7 March.
            Assert.Equal(new DateTime(2024, 3, 7), booking.Reservation.DepositDue);
            Assert.Equal(4L, booking.Reservation.GuaranteeKindId);

            booking.SetGuaranteeKind(new GuaranteeKind { Id = 5, PayBeforeArrivalDays = 3, OriginPoint = GuaranteeDateOriginPoint.CreationDate });
            // CreationDate origin counts forward and drops the time: 1 Feb 09:30 plus 3 days gives
            // 4 Feb 00:00.
            Assert.Equal(new DateTime(2024, 2, 4), booking.Reservation.DepositDue);

            booking.SetGuaranteeKind(new GuaranteeKind { Id = 6, PayBeforeArrivalDays = 2, OriginPoint = GuaranteeDateOriginPoint.Today });
            Assert.Equal(DateTime.Today.AddDays(2), booking.Reservation.DepositDue);

            var due = booking.Reservation.DepositDue;
            // Passing null clears the kind id but keeps the last due date.
            booking.SetGuaranteeKind(null);
            Assert.Null(booking.Reservation.GuaranteeKindId);
            Assert.Equal(due, booking.Reservation.DepositDue);
        }

        [Fact]
        public void Total_layout_adds_up_the_split_reservations()
        {
            var booking = Booking();
            booking.SplitReservations = new List<BookingModel> { Booking(), Booking() };

            // Each split has 2 adults, so the expected 4 comes from the two splits alone. Adding
            // the main booking's own 2 adults would give 6.
            Assert.Equal(4, booking.GetTotalLayout().AdultCount);
        }

        [Fact]
        public void A_stay_needs_ordered_dates_a_rate_and_guests()
        {
            var stay = Booking().StayInfo;
            // Arrival equal to departure is accepted, so a zero-length range passes.
            stay.BookingDateRange = new BookingDateRange(Arrival, Arrival, StayChargeUnit.Night);
            Assert.Empty(stay.Validate(null));

            stay.BookingDateRange = new BookingDateRange(Arrival, Arrival.AddDays(-1), StayChargeUnit.Night);
            stay.RateId = null;
            stay.Layout = new GuestsLayout();
            // Reversed dates, a null rate and an empty layout each add one result.
            Assert.Equal(3, stay.Validate(null).Count());

            stay.AllowNoRate = true;
            // AllowNoRate removes only the rate result, leaving the date and guest results.
            Assert.Equal(2, stay.Validate(null).Count());
        }

        [Fact]
        public void A_cloned_stay_keeps_its_first_day_price_and_daily_rate()
        {
            var stay = Booking().StayInfo;
            stay.FirstDayStayPrice = 1500m;
            stay.FirstDayStayCurrencyId = 2;
            stay.DailyRateId = 5;

            var copy = stay.Clone();

            // Assert.Equal goes through the stay's own equality, so the copy must still compare
            // equal once the first-day price and currency are set.
            Assert.Equal(stay, copy);
            Assert.Equal(5, copy.DailyRateId);
        }

        [Fact]
        public void A_reservation_without_a_main_guest_gets_a_dto_without_a_name()
        {
            // The fixture sets no main guest, so the DTO's name stays null.
            Assert.Null(Booking().GetReservationDto().ReservationName);
        }

        [Fact]
        public void Packages_compare_by_id_and_count_in_any_order()
        {
            var stay = Stay(new BookingPackageModel(1, 2), new BookingPackageModel(2, 1));

            // Order does not matter; only the (id, count) pairs do.
            Assert.True(stay.PackagesEquals(Stay(new BookingPackageModel(2, 1), new BookingPackageModel(1, 2))));
            Assert.False(stay.PackagesEquals(Stay(new BookingPackageModel(1, 3), new BookingPackageModel(2, 1))));
            Assert.False(stay.PackagesEquals(Stay(new BookingPackageModel(1, 2))));
            Assert.False(stay.PackagesEquals(Stay()));
            // An empty package array and a fresh stay's default packages compare equal.
            Assert.True(Stay().PackagesEquals(new BookingStayInfo()));
        }

        [Fact]
        public void Creation_date_currency_of_a_shared_booking_is_its_earliest_reservation()
        {
            var booking = Booking();
            var filled = Shared();
            filled.Timelines.Add(new ReservationTimeline { Reservation = booking.Reservation });
            // This reservation's 20 January beats the booking's own 1 February. The second
            // Shared() has no timelines and must not disturb the minimum.
            filled.Timelines.Add(new ReservationTimeline { Reservation = new Reservation { CreatedDate = new DateTime(2024, 1, 20) } });
            booking.SharedBooking = new SharedBooking { SharedTimelines = new List<SharedTimeline> { filled, Shared() } };

            Assert.Equal(new DateTime(2024, 1, 20), booking.GetCurrencyDate(CurrencyConvertionMode.CreationDateCurrency, DateTime.Today));
        }

        [Fact]
        public void Single_rate_holds_while_each_shared_timeline_inside_the_range_has_one_rate()
        {
            var split = Booking();
            // Day 10 holds rate 1 twice, which is still one rate. Day 12 holds rates 1 and 2.
            split.SharedBooking = new SharedBooking { SharedTimelines = new List<SharedTimeline> { Shared(10, 1, 1), Shared(12, 1, 2) } };
            var booking = Booking();
            booking.SplitReservations = new List<BookingModel> { split };

            // A range ending at 12 March reaches only the day-10 timeline, so true is expected.
            // Extending it to 13 March takes in day 12 with two rates, so false is expected.
            Assert.True(booking.SingleRate(new DateRange(D(10), D(12))));
            Assert.False(booking.SingleRate(new DateRange(D(10), D(13))));
        }

        [Fact]
        public void Only_guests_in_house_or_temporarily_out_occupy_the_room()
        {
            var booking = Booking();

            // Status is set as the code string. Only InHouse and TemporaryOut are expected to
            // occupy the room.
            Assert.Equal(new[] { false, true, true, false }, new[] { ReservationStatus.Reservation, ReservationStatus.InHouse, ReservationStatus.TemporaryOut, ReservationStatus.Out }
                .Select(s => { booking.Status = s.Code; return booking.OccupiesRoom(); }));
        }

        [Fact]
        public void A_reservation_is_split_when_its_shared_timeline_holds_another_live_timeline()
        {
            // Adds the new timeline to the shared timeline's list as well, so both sides of the
            // link are filled.
            ReservationTimeline In(SharedTimeline shared, bool deleted = false)
            {
                var timeline = new ReservationTimeline { SharedTimeline = shared, IsDeleted = deleted };
                shared.Timelines.Add(timeline);
                return timeline;
            }
            SharedTimeline alone = Shared(), together = Shared();
            var booking = Booking();
            booking.Reservation.Timelines = new List<ReservationTimeline> { In(alone) };
            // The only other timeline sharing with the booking is deleted, so the booking is not
            // expected to count as split.
            In(alone, deleted: true);
            var split = Booking();
            split.Reservation.Timelines = new List<ReservationTimeline> { In(together) };
            // A second live timeline in the split's shared timeline makes the split count as
            // split.
            In(together);
            booking.SplitReservations = new List<BookingModel> { split };

            // Called once on the parent, yet the split reservation's flag is checked too, so the
            // call is expected to cover the split reservations.
            booking.UpdateFlags();

            Assert.False(booking.Reservation.IsSplitted);
            Assert.True(split.Reservation.IsSplitted);
        }

        [Fact]
        public void Folio_total_sums_the_split_reservations_without_corrections()
        {
            BookingModel WithFolio(params Transaction[] transactions)
            {
                var booking = Booking();
                booking.Reservation.Folio = new Folio { Pockets = new List<FolioPocket> { new FolioPocket { Transactions = transactions.ToList() } } };
                return booking;
            }
            var booking = Booking();
            booking.SplitReservations = new List<BookingModel>
            {
                WithFolio(new Transaction { LocalCurrencyAmount = 100 }, new Transaction { LocalCurrencyAmount = 30, CorrectionKind = CorrectionKind.Manual }),
                WithFolio(new Transaction { LocalCurrencyAmount = -40 })
            };

            // The sum is 100 + (-40) = 60. The 30 with a manual correction is left out, and the
            // parent's own folio has no pockets.
            Assert.Equal(60, booking.GetFolioTotal());
        }

        [Fact]
        public void Timeline_flags_mark_the_first_and_last_of_all_and_of_the_regular_nights()
        {
            // The slots are: early check-in 10:00–14:00 on the 10th, a regular night from 14:00 on
            // the 10th to 12:00 on the 11th, and a regular night from 12:00 on the 11th to 12:00
            // on the 12th.
            var early = Night(D(10, 10), D(10, 14), StayDateRangeType.EarlyCheckIn);
            var first = Night(D(10, 14), D(11, 12));
            var last = Night(D(11, 12), D(12, 12));
            var reservation = new Reservation { ArrivalDate = D(10, 10), DepartureDate = D(12, 12), StayChargeUnit = "N", Status = ReservationStatus.Reservation.Code, Timelines = new List<ReservationTimeline> { early, first, last } };

            reservation.UpdateFlags();

            // The early check-in counts no night, and each regular slot counts one.
            Assert.Equal(new[] { 0, 1, 1 }, reservation.Timelines.Select(t => t.StayNight));
            // In the order arrays, 1 marks the first slot, 2 the last, and 0 any other. Among all
            // slots the early check-in is first. Among regular slots it is 0 because it is not
            // regular.
            Assert.Equal(new[] { 1, 0, 2 }, reservation.Timelines.Select(t => t.OrderInAll));
            Assert.Equal(new[] { 0, 1, 2 }, reservation.Timelines.Select(t => t.OrderInRegular));
            // Each slot is expected to be dated at midnight of the day it starts, so the early
            // slot and the first night share 10 March.
            Assert.Equal(new[] { D(10), D(10), D(11) }, reservation.Timelines.Select(t => t.Date));
        }

        [Fact]
        public void Day_stays_are_dated_by_their_end_and_rejected_or_short_hourly_stays_count_no_night()
        {
            var day = Night(D(10, 8), D(10, 22));
            var reservation = new Reservation { StayChargeUnit = "D", Status = ReservationStatus.Reservation.Code, Timelines = new List<ReservationTimeline> { day } };
            reservation.UpdateFlags();
            // A day stay from 08:00 to 22:00 on the 10th is dated 10 March and counts one night.
            Assert.Equal((D(10), 1), (day.Date, day.StayNight));

            // A cancelled status drops the night count to 0 even though the range is unchanged.
            reservation.Status = ReservationStatus.Cancel.Code;
            reservation.UpdateFlags();
            Assert.Equal(0, day.StayNight);

            // Hourly unit: the 14-hour same-day stay counts 0 nights, while the 4-hour stay from
            // 22:00 to 02:00, which crosses midnight, is expected to count 1.
            reservation.StayChargeUnit = "H";
            reservation.Status = ReservationStatus.Reservation.Code;
            reservation.UpdateFlags();
            Assert.Equal(0, day.StayNight);
            day.DateRange = new DateRange(D(10, 22), D(11, 2));
            reservation.UpdateFlags();
            Assert.Equal(1, day.StayNight);
        }
    }
}
