/*
 * Tests the folio contracts: link formatting, FolioInfo equality and extra data, credit-card
 * preauthorization grouping and active amounts, invoice-type applicability, the invoice-blank
 * status log, tax lookup by schema and date, payment-kind checks, and property check-in times.
 * Card builds a transaction with exactly one succeeded card operation whose auth code is "A-" plus
 * the reference, so grouping can be checked against the reference. FolioOf puts all transactions
 * into a single pocket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Folio.Preauthorization;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;
using Quirco.Common.DeviceIntergration.CreditCard;
using Xunit;

namespace Torvitro.HMS.Tests.BLContracts
{
    public class FolioTests
    {
        private static Transaction Card(decimal amount, CreditCardOperationType type, string reference, CorrectionKind correction = CorrectionKind.None) =>
            new Transaction
            {
                LocalCurrencyAmount = amount,
                CorrectionKind = correction,
                CreditCardOperations = new List<CreditCardOperation>
                {
                    new CreditCardOperation { OperationType = type, State = ExternalDeviceOperationState.Succeeded, PreauthReferenceNumber = reference, AuthCode = "A-" + reference }
                }
            };

        private static Folio FolioOf(params Transaction[] transactions) =>
            new Folio { Pockets = new List<FolioPocket> { new FolioPocket { Transactions = transactions.ToList() } } };

        [Fact]
        public void Folio_link_opens_the_booking_at_the_folio_anchor_with_the_text_encoded_and_an_unknown_owner_has_none()
        {
            // The form the desktop's link handler takes apart: the host names the module view model,
            // the path its navigation method, the query its parameters.
            const string href = "hms://BookingModuleViewModel/OpenBookingByGenericNo?genericNo=10%2024&amp;anchorName=anchorBills";
            var info = new FolioInfo { GenericNo = "10 24", Name = "Main", Type = FolioType.Booking };

            // The default link text is GenericNo-Name. Custom text is HTML-escaped, so "<b>"
            // becomes &lt;b&gt;.
            Assert.Equal($"<a href='{href}'>10 24-Main</a>", info.FormatFolioLink());
            Assert.Equal($"<a href='{href}'>&lt;b&gt;</a>", info.FormatFolioLink("<b>"));
            // FolioType.None has no owner to link to and is expected to throw
            // NotSupportedException.
            Assert.Throws<NotSupportedException>(() => FolioLinkFormatter.Format("1", FolioType.None));
        }

        [Fact]
        public void Folio_snapshots_are_the_same_folio_when_ids_match()
        {
            // The names differ, yet the snapshots are equal because only FolioId decides equality.
            Assert.Equal(new FolioInfo { FolioId = 3, Name = "A" }, new FolioInfo { FolioId = 3, Name = "B" });
            Assert.NotEqual(new FolioInfo { FolioId = 3 }, new FolioInfo { FolioId = 4 });
        }

        [Fact]
        public void Extra_data_comes_from_the_reservation_first()
        {
            var folio = new Folio
            {
                Reservations = new List<Reservation> { new Reservation { ArrivalDate = new DateTime(2024, 3, 1), FactArrivalDateTime = new DateTime(2024, 3, 1, 9, 0, 0), DepartureDate = new DateTime(2024, 3, 4), SettledInRoom = new Room { Code = "101" }, Status = "InHouse" } },
                GroupBookings = new List<GroupBooking> { new GroupBooking { SerializedTags = "/9/" } }
            };

            var extra = new FolioInfo.ExtraData(folio);

            // The range starts at the actual arrival at 09:00, not at the planned midnight
            // arrival.
            Assert.Equal(new DateRange(new DateTime(2024, 3, 1, 9, 0, 0), new DateTime(2024, 3, 4)), extra.StayDateRange);
            Assert.Equal("101", extra.RoomNo);
            Assert.Equal("InHouse", extra.BookingStatus);
            // Tags are expected to be null even though the group booking carries serialized tags.
            Assert.Null(extra.Tags);
        }

        [Fact]
        public void Preauthorizations_are_grouped_by_reference_with_their_status()
        {
            // R1 has an initial -500 and an additional -200. R2 is a manually corrected initial.
            // R3 has a corrected initial plus an uncorrected additional. R4 is a payment, not a
            // preauthorization.
            var folio = FolioOf(
                Card(-500, CreditCardOperationType.Preauthorization, "R1"),
                Card(-200, CreditCardOperationType.AdditionalPreauthorization, "R1"),
                Card(-300, CreditCardOperationType.Preauthorization, "R2", CorrectionKind.Manual),
                Card(-100, CreditCardOperationType.Preauthorization, "R3", CorrectionKind.Manual),
                Card(-100, CreditCardOperationType.AdditionalPreauthorization, "R3"),
                Card(-50, CreditCardOperationType.Payment, "R4"));

            var preauths = new FolioPreauthManager(folio).GetPreauthorizations().ToDictionary(p => p.PreauthorizationReferenceNumber);

            Assert.Equal(new[] { "R1", "R2", "R3" }, preauths.Keys);
            // The expected amount is 500, the initial hold with its sign flipped; the additional
            // 200 is not added.
            Assert.Equal(500, preauths["R1"].Amount);
            Assert.Equal("A-R1", preauths["R1"].AuthCode);
            Assert.Equal(PreauthorizationStatus.Created, preauths["R1"].Status);
            // A corrected initial hold makes the group Cancelled. R3, with a corrected initial but
            // a live additional hold, is Closed instead.
            Assert.Equal(PreauthorizationStatus.Cancelled, preauths["R2"].Status);
            Assert.Equal(PreauthorizationStatus.Closed, preauths["R3"].Status);
        }

        [Fact]
        public void Active_preauthorizations_of_a_pocket_leave_out_consumed_deleted_and_corrected_ones()
        {
            Transaction Deleted(Transaction t) { t.IsDeleted = true; return t; }
            var folio = FolioOf(
                Card(-500, CreditCardOperationType.Preauthorization, "R1"),
                Card(-300, CreditCardOperationType.Preauthorization, "R2"),
                Deleted(Card(-100, CreditCardOperationType.Preauthorization, "R3")),
                Card(-50, CreditCardOperationType.Preauthorization, "R4", CorrectionKind.Manual),
                Card(-70, CreditCardOperationType.Payment, "R5"));
            folio.Pockets[0].Id = 1;
            // The consume for R2 sits in pocket 2, yet R2 is still expected to drop out of pocket
            // 1's active amount.
            folio.Pockets.Add(new FolioPocket { Id = 2, Transactions = new List<Transaction> { Card(300, CreditCardOperationType.PreauthorizationConsume, "R2") } });

            // Only R1's -500 remains. R2 is consumed, R3 is deleted, R4 is corrected, and R5 is a
            // payment.
            Assert.Equal(-500, folio.GetActivePreauthorizationsAmount(1));
            // A pocket id that does not exist gives null, not zero.
            Assert.Null(folio.GetActivePreauthorizationsAmount(3));
        }

        [Fact]
        public void An_invoice_type_applies_to_the_folio_types_it_lists_or_to_all()
        {
            // This list of type names is expected to match Booking but not Lodging.
            var migrated = new InvoiceType { ApplicableFolioTypes = "Reservation,GuestProfile,GroupBooking,CompanyProfile" };

            Assert.True(migrated.ApplicableForFolioType(FolioType.Booking));
            Assert.False(migrated.ApplicableForFolioType(FolioType.Lodging));
            // A numeric entry "8" is expected to match Lodging, and an unset list applies to every
            // folio type.
            Assert.True(new InvoiceType { ApplicableFolioTypes = "8" }.ApplicableForFolioType(FolioType.Lodging));
            Assert.True(new InvoiceType().ApplicableForFolioType(FolioType.Lodging));
        }

        [Fact]
        public void An_invoice_blank_logs_each_status_change_once()
        {
            var blank = new InvoiceBlank { Id = 4, Status = InvoiceBlankStatus.New.Code };
            var invoice = new Invoice { Id = 9 };
            var date = new DateTime(2024, 3, 10);

            blank.SetStatus(InvoiceBlankStatus.Printed, invoice, date);
            // Setting the same status again adds no log entry and keeps the first entry's invoice.
            blank.SetStatus(InvoiceBlankStatus.Printed, null, date);

            var entry = Assert.Single(blank.StatusChangeLog);
            Assert.Equal(("NEW", "PRINTED", 9L, date), (entry.PreviousStatus, entry.NewStatus, entry.InvoiceId.Value, entry.PropertyDate));
            Assert.Equal("PRINTED", blank.Status);
        }

        [Fact]
        public void A_code_takes_the_taxes_of_the_latest_schema_record_in_force()
        {
            // A null day leaves ApplicableFrom unset, so the record has no start date.
            TransactionCodeTax Tax(long schemaId, long definitionId, int? fromDay) =>
                new TransactionCodeTax { TaxSchemaId = schemaId, TaxDefinitionId = definitionId, ApplicableFrom = fromDay.HasValue ? new DateTime(2024, 3, fromDay.Value) : (DateTime?)null };
            // Schema 1 has an undated record (10), two from 5 March (11, 12) and one from 20 March
            // (13). Schema 2 is unrelated.
            var code = new TransactionCode { TransactionCodeTaxes = new List<TransactionCodeTax> { Tax(1, 10, null), Tax(1, 11, 5), Tax(1, 12, 5), Tax(1, 13, 20), Tax(2, 20, null) } };

            // On 10 March the latest start in force is 5 March, which gives 11 and 12. Record 13
            // is not yet in force, and the undated 10 is superseded.
            Assert.Equal(new long?[] { 11, 12 }, code.GetTaxDefinitions(1, new DateTime(2024, 3, 10)));
            // On 1 March no dated record is in force, so only the undated 10 applies.
            Assert.Equal(new long?[] { 10 }, code.GetTaxDefinitions(1, new DateTime(2024, 3, 1)));
            // A schema with no records gives null, not an empty list.
            Assert.Null(code.GetTaxDefinitions(3, new DateTime(2024, 3, 10)));
        }

        [Fact]
        public void Advance_payments_are_prepayments_and_post_fiscalization_is_its_own_kind()
        {
            // Runs every PaymentKind value through both checks and expects exactly these matches.
            var kinds = (PaymentKind[])Enum.GetValues(typeof(PaymentKind));

            Assert.Equal(new[] { PaymentKind.FSV, PaymentKind.FRV, PaymentKind.FR }, kinds.Where(k => new TransactionCode { PaymentKind = k }.IsPrepayment()));
            Assert.Equal(new[] { PaymentKind.PostFiscalization }, kinds.Where(k => new TransactionCode { PaymentKind = k }.RequiresPostFiscalization()));
        }

        [Fact]
        public void Check_in_and_out_times_follow_the_charge_unit_and_hourly_stays_have_none()
        {
            var property = new Property { NightCheckinTime = TimeSpan.FromHours(14), NightCheckoutTime = TimeSpan.FromHours(12), DayCheckinTime = TimeSpan.FromHours(8), DayCheckoutTime = TimeSpan.FromHours(22) };

            // Month stays use the night check-in and check-out times.
            foreach (var unit in new[] { StayChargeUnit.Night, StayChargeUnit.Month })
                Assert.Equal((TimeSpan.FromHours(14), TimeSpan.FromHours(12)), (property.GetCheckinTime(unit).Value, property.GetCheckoutTime(unit).Value));
            Assert.Equal((TimeSpan.FromHours(8), TimeSpan.FromHours(22)), (property.GetCheckinTime(StayChargeUnit.Day).Value, property.GetCheckoutTime(StayChargeUnit.Day).Value));
            // Hourly stays have no fixed check-in or check-out time.
            Assert.Null(property.GetCheckinTime(StayChargeUnit.Hour));
            Assert.Null(property.GetCheckoutTime(StayChargeUnit.Hour));
        }
    }
}
