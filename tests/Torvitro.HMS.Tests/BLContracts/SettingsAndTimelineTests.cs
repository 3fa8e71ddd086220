/*
 * Tests a settings wrapper that reads and writes prefixed entries in a key-value list, a stay-data
 * comparison that decides whether a reservation night needs repricing, and the included-tax totals
 * that printable timeline and package objects report. A shared builder makes one fixed night, and
 * each test changes one input so that the assertion shows which comparison or total reacts to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quirco.Common.EF;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Reservation;
using Torvitro.HMS.BL.Contracts.Shared;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Xunit;

namespace Torvitro.HMS.Tests.BLContracts
{
    public class SettingsAndTimelineTests
    {
        /// <summary>
        /// Builds a stay from 10 March at the given hour to noon on 11 March, for two adults in
        /// room 101 of room type 3; only the hour, rate, stay type and charge unit differ between
        /// calls, so a changed result points at that one field.
        /// </summary>
        private static ReservationTimeline Night(int hour, long rateId = 1, StayDateRangeType type = StayDateRangeType.Original, string unit = "N") => new ReservationTimeline
        {
            Date = new DateTime(2024, 3, 10),
            DateRange = new DateRange(new DateTime(2024, 3, 10, hour, 0, 0), new DateTime(2024, 3, 11, 12, 0, 0)),
            StayType = type,
            Layout = new GuestsLayout(2, 0, 0, 0, 0, 0),
            RateId = rateId,
            SharedTimelineId = 7,
            SharedTimeline = new SharedTimeline { RoomTypeId = 3, RoomId = 101 },
            Reservation = new Reservation { StayChargeUnit = unit }
        };

        [Fact]
        public void Settings_are_read_and_written_under_their_prefix()
        {
            // The stored key carries the "Hotel." prefix while the read below uses the bare name
            // "Rooms", so the object is expected to join its prefix and the name itself and parse
            // "12" as an int.
            var items = new List<KeyValueStorage> { new KeyValueStorage { Key = "Hotel.Rooms", Value = "12" } };
            var settings = new KeyValueObject("Hotel", items);

            Assert.Equal(12, settings.GetValue(0, "Rooms"));
            // "Floors" has no stored entry, so the supplied default 5 comes back instead of an
            // exception.
            Assert.Equal(5, settings.GetValue(5, "Floors"));

            // The write lands in the same list that was passed to the constructor, as "Hotel.Spa"
            // with the text "True", and the next read parses it back as a bool.
            settings.SetValue(true, "Spa");
            Assert.Contains(items, i => i.Key == "Hotel.Spa" && i.Value == "True");
            Assert.True(settings.GetValue(false, "Spa"));
        }

        [Fact]
        public void Settings_of_an_unknown_type_cannot_be_read()
        {
            var settings = new KeyValueObject("Hotel.", new List<KeyValueStorage> { new KeyValueStorage { Key = "Hotel.Rate", Value = "1.5" } });

            // A double default is expected to be rejected with ArgumentException rather than
            // parsed, while the overload that takes a Type throws KeyNotFoundException for an
            // absent key.
            Assert.Throws<ArgumentException>(() => settings.GetValue(0.0, "Rate"));
            Assert.Throws<KeyNotFoundException>(() => settings.GetValue(typeof(int), "Missing", null));
        }

        [Fact]
        public void A_new_arrival_time_on_the_same_night_needs_no_repricing_but_a_new_rate_does()
        {
            var before = new TimelineStayData(Night(14));

            // Both nights are simple nightly stays on the same date, so moving arrival from 14:00
            // to 16:00 still compares as unchanged, but a different RateId is a price change.
            Assert.True(before.StayPriceParametersUnchanged(new TimelineStayData(Night(16))));
            Assert.False(before.StayPriceParametersUnchanged(new TimelineStayData(Night(14, rateId: 2))));
        }

        [Fact]
        public void Hourly_and_non_simple_stays_compare_the_whole_range()
        {
            // With charge unit "H", or with an EarlyCheckIn stay type, the same 14:00 to 16:00
            // shift is expected to count as a change.
            Assert.False(new TimelineStayData(Night(14, unit: "H")).StayPriceParametersUnchanged(new TimelineStayData(Night(16, unit: "H"))));
            Assert.False(new TimelineStayData(Night(14, type: StayDateRangeType.EarlyCheckIn))
                .StayPriceParametersUnchanged(new TimelineStayData(Night(16, type: StayDateRangeType.EarlyCheckIn))));
        }

        [Fact]
        public void A_room_move_counts_only_for_the_full_comparison()
        {
            var other = Night(14);
            other.SharedTimeline.RoomId = 102;

            // The room changes from 101 to 102 within room type 3; the price comparison is
            // expected to ignore this, and the full comparison to report it.
            Assert.True(new TimelineStayData(Night(14)).StayPriceParametersUnchanged(new TimelineStayData(other)));
            Assert.False(new TimelineStayData(Night(14)).AllParametersUnchanged(new TimelineStayData(other)));
        }

        /// <summary>
        /// Stub registry: GetById returns a fresh default instance of the requested type, and every
        /// other lookup returns null or default.
        /// </summary>
        private class Dictionaries : IDictionaryRegistry
        {
            public IEnumerable GetAll(string typeName) => null;
            public IEnumerable<T> GetAll<T>() where T : IEntity<long> => null;
            public T GetById<T>(long id) where T : IEntity<long> => Activator.CreateInstance<T>();
            public T GetByCode<T>(string code) where T : DictionaryEntity => default;
            public string[] GetDefinitions() => null;
        }

        /// <summary>
        /// One service unit with a single transaction carrying the given included tax; the deleted
        /// flag decides whether printing counts it.
        /// </summary>
        private static Service Item(decimal tax, bool deleted) => new Service
        {
            Count = 1, IsDeleted = deleted, Transactions = new List<Transaction> { new Transaction { IncludedTaxAmount = tax } }
        };

        [Fact]
        public void Printed_package_tax_leaves_out_deleted_service_items()
        {
            var night = Night(14);
            night.Packages = new List<ReservationTimelinePackage> { new ReservationTimelinePackage { ServiceItems = new List<Service> { Item(30, false), Item(10, true) } } };

            // 30 from the live item plus 10 from the deleted one; the deleted 10 is dropped,
            // leaving 30.
            Assert.Equal(30, new PrintableTimelineDto(new Dictionaries(), night).PackagesIncludedTaxAmount);
        }

        [Fact]
        public void Printed_package_tax_leaves_out_a_positive_inverse_correction_as_its_cost_does()
        {
            var item = Item(30, false);
            // A positive inverse correction of 50 with tax 5; the expected total stays 30, so this
            // tax is not added.
            item.Transactions.Add(new Transaction { CorrectionKind = CorrectionKind.Inverse, LocalCurrencyAmount = 50, IncludedTaxAmount = 5 });
            var package = new ReservationTimelinePackage { ServiceItems = new List<Service> { item } };

            Assert.Equal(30, new PrintablePackageDto(Night(14), package, new Dictionaries()).PackageTotalIncludedTaxAmount);
        }

        [Fact]
        public void Printed_package_tax_counts_a_negative_inverse_correction_once()
        {
            var item = Item(30, false);
            // A negative inverse correction with tax -5; 30 + (-5) = 25, so it is counted exactly
            // once.
            item.Transactions.Add(new Transaction { CorrectionKind = CorrectionKind.Inverse, LocalCurrencyAmount = -50, IncludedTaxAmount = -5 });
            var package = new ReservationTimelinePackage { ServiceItems = new List<Service> { item } };

            Assert.Equal(25, new PrintablePackageDto(Night(14), package, new Dictionaries()).PackageTotalIncludedTaxAmount);
        }
    }
}
