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
        private static readonly DateTime Arrival = new DateTime(2024, 3, 10, 14, 0, 0);

        private static BookingModel Booking(string unit = "N") => new BookingModel
        {
            Reservation = new Reservation { ArrivalDate = Arrival, CreatedDate = new DateTime(2024, 2, 1, 9, 30, 0), StayChargeUnit = unit, Folio = new Folio() },
            StayInfo = new BookingStayInfo { BookingDateRange = new BookingDateRange(Arrival, Arrival.AddDays(2), StayChargeUnit.Night), RateId = 1, Layout = new GuestsLayout(2, 0, 0, 0, 0, 0) }
        };

        private static BookingStayInfo Stay(params BookingPackageModel[] packages) => new BookingStayInfo { Packages = packages };

        [Fact]
        public void A_new_desk_booking_needs_a_guest_name_and_a_room()
        {
            var booking = Booking();
            booking.Reservation.FromDesk = true;

            var errors = booking.Validate(null).Select(r => r.ErrorMessage).ToList();

            Assert.Contains("Guest Name may not be left blank", errors);
            Assert.Contains("Please choose a room", errors);

            booking.GuestFullName = "Ivan Petrov";
            booking.StayInfo.RoomId = 101;
            Assert.Empty(booking.Validate(null));
        }

        [Fact]
        public void Split_reservations_must_share_one_charge_unit()
        {
            var booking = Booking();
            booking.GuestFullName = "Ivan Petrov";
            booking.SplitReservations = new List<BookingModel> { Booking("N"), Booking("N"), Booking("H") };

            Assert.Single(booking.Validate(null));
        }

        [Fact]
        public void Currency_date_follows_folio_then_conversion_mode()
        {
            var booking = Booking();

            Assert.Equal(Arrival.Date, booking.GetCurrencyDate(CurrencyConvertionMode.ArrivalDateCurrency, DateTime.Today));
            Assert.Equal(booking.Reservation.CreatedDate, booking.GetCurrencyDate(CurrencyConvertionMode.CreationDateCurrency, DateTime.Today));

            booking.Folio.CurrencyExchangeDate = new DateTime(2024, 1, 5);
            Assert.Equal(new DateTime(2024, 1, 5), booking.GetCurrencyDate(CurrencyConvertionMode.ArrivalDateCurrency, DateTime.Today));
        }

        [Fact]
        public void Guarantee_sets_the_deposit_due_date_from_its_origin_point()
        {
            var booking = Booking();

            booking.SetGuaranteeKind(new GuaranteeKind { Id = 4, PayBeforeArrivalDays = 3, OriginPoint = GuaranteeDateOriginPoint.ArrivalDate });
            Assert.Equal(new DateTime(2024, 3, 7), booking.Reservation.DepositDue);
            Assert.Equal(4L, booking.Reservation.GuaranteeKindId);

            booking.SetGuaranteeKind(new GuaranteeKind { Id = 5, PayBeforeArrivalDays = 3, OriginPoint = GuaranteeDateOriginPoint.CreationDate });
            Assert.Equal(new DateTime(2024, 2, 4), booking.Reservation.DepositDue);

            booking.SetGuaranteeKind(new GuaranteeKind { Id = 6, PayBeforeArrivalDays = 2, OriginPoint = GuaranteeDateOriginPoint.Today });
            Assert.Equal(DateTime.Today.AddDays(2), booking.Reservation.DepositDue);
        }

        [Fact]
        public void Clearing_the_guarantee_keeps_the_deposit_due_date()
        {
            var booking = Booking();
            booking.SetGuaranteeKind(new GuaranteeKind { Id = 4, PayBeforeArrivalDays = 3, OriginPoint = GuaranteeDateOriginPoint.ArrivalDate });

            booking.SetGuaranteeKind(null);

            Assert.Null(booking.Reservation.GuaranteeKindId);
            Assert.Equal(new DateTime(2024, 3, 7), booking.Reservation.DepositDue);
        }

        [Fact]
        public void Total_layout_adds_up_the_split_reservations()
        {
            var booking = Booking();
            booking.SplitReservations = new List<BookingModel> { Booking(), Booking() };

            Assert.Equal(4, booking.GetTotalLayout().AdultCount);
        }

        [Fact]
        public void A_stay_needs_ordered_dates_a_rate_and_guests()
        {
            var stay = Booking().StayInfo;
            Assert.Empty(stay.Validate(null));

            stay.BookingDateRange = new BookingDateRange(Arrival, Arrival.AddDays(-1), StayChargeUnit.Night);
            stay.RateId = null;
            stay.Layout = new GuestsLayout();
            Assert.Equal(3, stay.Validate(null).Count());

            stay.AllowNoRate = true;
            Assert.Equal(2, stay.Validate(null).Count());
        }

        [Fact]
        public void Packages_compare_by_id_and_count_in_any_order()
        {
            var stay = Stay(new BookingPackageModel(1, 2), new BookingPackageModel(2, 1));

            Assert.True(stay.PackagesEquals(Stay(new BookingPackageModel(2, 1), new BookingPackageModel(1, 2))));
            Assert.False(stay.PackagesEquals(Stay(new BookingPackageModel(1, 3), new BookingPackageModel(2, 1))));
            Assert.False(stay.PackagesEquals(Stay(new BookingPackageModel(1, 2))));
            Assert.False(stay.PackagesEquals(Stay()));
            Assert.True(Stay().PackagesEquals(new BookingStayInfo()));
        }
    }
}
