/*
 * Tests for the self-validation rules of service request contracts, including what each request
 * accepts and which member names an error carries. Two paths run the rules. Failed calls
 * IValidatableObject.Validate with a ValidationContext and gathers the failing member names. Its
 * optional items dictionary feeds context objects, such as the Property or a "Parent" request,
 * into the rules. Error runs a ValidatableEntity's own Validate with a parameter, such as the
 * TransactionCode for a payment, and then reads the message through IDataErrorInfo. The last tests
 * cover the flags a stay change builds and when a group counts as active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Booking.Requests;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.BL.Contracts.Services;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Validation;
using Xunit;

namespace Torvitro.HMS.Tests.BLContracts
{
    public class RequestValidationTests
    {
        /// <summary>
        /// A fixed arrival at 14:00 on 10 March 2024, so stays built by Stay and the date limits in
        /// the tests compare against one known instant.
        /// </summary>
        private static readonly DateTime Arrival = new DateTime(2024, 3, 10, 14, 0, 0);

        /// <summary>The members that failed a rule, as the server's validation context gives them.</summary>
        private static string[] Failed(IValidatableObject request, Dictionary<object, object> items = null) =>
            request.Validate(new ValidationContext(request, null, items)).SelectMany(r => r.MemberNames).ToArray();

        /// <summary>
        /// Every payment has the same code id and name, so only the amount and the
        /// pre-authorization reference vary between cases; the TransactionCode passed to validation
        /// decides which rules apply.
        /// </summary>
        private static AddPaymentRequest Payment(decimal amount, string preauthReference = null) =>
            new AddPaymentRequest { TransactionCodeId = 5, PaymentName = "Оплата", Amount = amount, PreauthReferenceNumber = preauthReference };

        /// <summary>The error on <paramref name="member"/> once the request validated itself (annotations, then its own rules); null when none.</summary>
        private static string Error<T>(ValidatableEntity<T> request, string member, object parameter = null)
        {
            // Validation runs first, so the indexer read on the next line reports the errors found
            // with this parameter.
            request.Validate(parameter);
            return ((IDataErrorInfo)request)[member];
        }

        /// <summary>
        /// For a payment, the validation parameter is the TransactionCode that the request's
        /// TransactionCodeId stands for.
        /// </summary>
        private static string PaymentError(AddPaymentRequest payment, TransactionCode code, string member) => Error(payment, member, code);

        /// <summary>
        /// A default stay of room type 1, room 101 and rate 1 with two adults, from Arrival for two
        /// nights by the night unit; each test changes one argument so a change request sees one
        /// difference, e.g. days: 3 moves departure from the 12th to the 13th.
        /// </summary>
        private static BookingStayInfo Stay(long roomTypeId = 1, long? roomId = 101, long? rateId = 1, int days = 2) => new BookingStayInfo
        {
            BookingDateRange = new BookingDateRange(Arrival, Arrival.AddDays(days), StayChargeUnit.Night), RoomTypeId = roomTypeId, RoomId = roomId, RateId = rateId, Layout = new GuestsLayout(2, 0, 0, 0, 0, 0)
        };

        [Fact]
        public void A_payment_needs_a_payment_code_and_an_exchange_a_recipient_and_cannot_be_checked_without_the_code()
        {
            // A revenue code of cash type is rejected on TransactionCodeId, and so is a code with
            // nothing set.
            Assert.NotNull(PaymentError(Payment(100), new TransactionCode { IsRevenue = true, PaymentType = PaymentType.Cash }, nameof(AddPaymentRequest.TransactionCodeId)));
            Assert.NotNull(PaymentError(Payment(100), new TransactionCode(), nameof(AddPaymentRequest.TransactionCodeId)));
            // An exchange code makes DestinationPocketId required; once a pocket is given, the
            // same payment passes.
            Assert.NotNull(PaymentError(Payment(100), new TransactionCode { PaymentType = PaymentType.Exchange }, nameof(AddPaymentRequest.DestinationPocketId)));

            var exchange = Payment(100);
            exchange.DestinationPocketId = 2;
            Assert.True(exchange.Validate(new TransactionCode { PaymentType = PaymentType.Exchange }));
            // Without a TransactionCode parameter, a payment cannot be validated at all, and
            // Validate throws instead of returning false.
            Assert.Throws<InvalidOperationException>(() => Payment(100).Validate());
        }

        [Fact]
        public void A_preauthorization_needs_a_positive_amount_and_its_confirmation_no_refund()
        {
            var preauth = new TransactionCode { PaymentType = PaymentType.CrediCard, EquiringOperation = EquiringOperation.AuthPreauth };
            var confirm = new TransactionCode { PaymentType = PaymentType.CrediCard, EquiringOperation = EquiringOperation.PreauthConfirm };

            // Under a pre-authorization, amounts of 0 and -10 both fail on Amount, and 10 passes.
            Assert.NotNull(PaymentError(Payment(0), preauth, nameof(AddPaymentRequest.Amount)));
            Assert.NotNull(PaymentError(Payment(-10), preauth, nameof(AddPaymentRequest.Amount)));
            Assert.True(Payment(10).Validate(preauth));
            // Under a confirmation, a negative amount fails when it carries a pre-authorization
            // reference and passes without one.
            Assert.NotNull(PaymentError(Payment(-10, "R1"), confirm, nameof(AddPaymentRequest.Amount)));
            Assert.True(Payment(-10).Validate(confirm));
        }

        [Fact]
        public void A_charge_needs_details_or_a_code_and_a_point_of_sale_to_release_at_once()
        {
            // An empty charge fails on both Details and TransactionCodeId, in that order.
            Assert.Equal(new[] { "Details", "TransactionCodeId" }, Failed(new AddTransactionRequest()));
            // A code alone still needs details, while details alone are enough without a code.
            Assert.Equal(new[] { "Details" }, Failed(new AddTransactionRequest { TransactionCodeId = 5 }));
            Assert.Empty(Failed(new AddTransactionRequest { Details = new List<TransactionDetails> { new TransactionDetails() } }));
            // Releasing at once adds PointOfSaleId as a required member.
            Assert.Equal(new[] { "PointOfSaleId" }, Failed(new AddTransactionRequest { TransactionCodeId = 5, Details = new List<TransactionDetails> { new TransactionDetails() }, ReleaseImmediately = true }));
        }

        [Fact]
        public void A_charge_is_not_scheduled_before_the_property_date_unless_allowed()
        {
            var request = new AddTransactionRequest { TransactionCodeId = 5, Details = new List<TransactionDetails> { new TransactionDetails() }, ScheduledDate = new DateTime(2024, 3, 9) };
            // The property's current date reaches the rule through the context items, keyed by the
            // Property type; without it the 9 March date passes, as the next assertions show.
            var items = new Dictionary<object, object> { [typeof(Property)] = new Property { CurrentDate = new DateTime(2024, 3, 10) } };

            Assert.Equal(new[] { "ScheduledDate" }, Failed(request, items));
            Assert.Empty(Failed(request));
            // A date equal to the property date is accepted; only earlier dates fail, and
            // ScheduledDateAllowPast lifts even that.
            request.ScheduledDate = new DateTime(2024, 3, 10);
            Assert.Empty(Failed(request, items));
            request.ScheduledDate = new DateTime(2024, 3, 9);
            request.ScheduledDateAllowPast = true;
            Assert.Empty(Failed(request, items));
        }

        [Fact]
        public void A_mass_transfer_needs_source_folios_and_a_discount_its_transactions_and_an_amount_or_a_dictionary_discount()
        {
            // A mass transfer fails on SourceFolioIds until at least one folio id is given.
            Assert.NotNull(Error(new MassTransferRequest(), nameof(MassTransferRequest.SourceFolioIds)));
            Assert.Null(Error(new MassTransferRequest { SourceFolioIds = new long[] { 1 } }, nameof(MassTransferRequest.SourceFolioIds)));
            Assert.NotNull(Error(new AddDiscountRequest { DiscountId = 1 }, nameof(AddDiscountRequest.Transactions)));

            // With transactions set but neither Discount nor DiscountId, exactly one result comes
            // back; either value alone clears it.
            var discount = new AddDiscountRequest { Transactions = new Transaction[0] };
            Assert.Single(discount.Validate(new ValidationContext(discount)));
            discount.Discount = 0.9M;
            Assert.Empty(discount.Validate(new ValidationContext(discount)));
            discount.Discount = null;
            discount.DiscountId = 1;
            Assert.Empty(discount.Validate(new ValidationContext(discount)));
        }

        [Fact]
        public void A_done_or_closed_fiscal_operation_needs_its_check_number()
        {
            // Done and Closed operations require FiscalDocumentNo, while Error does not; "17"
            // satisfies the rule.
            Assert.Equal(new[] { "FiscalDocumentNo" }, Failed(new FiscalizationTransactionRequest { OperationState = FiscalState.Done }));
            Assert.Equal(new[] { "FiscalDocumentNo" }, Failed(new FiscalizationTransactionRequest { OperationState = FiscalState.Closed }));
            Assert.Empty(Failed(new FiscalizationTransactionRequest { OperationState = FiscalState.Error }));
            Assert.Empty(Failed(new FiscalizationTransactionRequest { OperationState = FiscalState.Done, FiscalDocumentNo = "17" }));
        }

        [Fact]
        public void Invoice_blanks_need_a_template_with_a_star_and_a_start_not_past_the_end()
        {
            // "DOC" has no star and its start of 6 is past its end of 5, so both NumberTemplate
            // and EndIndex fail; start equal to end passes.
            Assert.Equal(new[] { "NumberTemplate", "EndIndex" }, Failed(new InvoiceNewBlanksRequest { NumberTemplate = "DOC", StartIndex = 6, EndIndex = 5 }));
            Assert.Equal(new[] { "NumberTemplate" }, Failed(new InvoiceNewBlanksRequest()));
            Assert.Empty(Failed(new InvoiceNewBlanksRequest { NumberTemplate = "DOC****", StartIndex = 5, EndIndex = 5 }));
        }

        [Fact]
        public void A_room_state_needs_rooms_and_a_cleaning_type_to_make_them_dirty()
        {
            // A room state needs room ids, and Dirty additionally needs a cleaning type;
            // Inspection does not.
            Assert.NotNull(Error(new RoomStateRequest(), nameof(RoomStateRequest.RoomIds)));
            Assert.NotNull(Error(new RoomStateRequest(new long[] { 1 }) { CleaningStatus = CleaningStatus.Dirty }, nameof(RoomStateRequest.CleaningTypeId)));
            Assert.True(new RoomStateRequest(new long[] { 1 }) { CleaningStatus = CleaningStatus.Dirty, CleaningTypeId = 2 }.Validate());
            Assert.True(new RoomStateRequest(new long[] { 1 }) { CleaningStatus = CleaningStatus.Inspection }.Validate());
        }

        [Fact]
        public void Group_transaction_details_need_an_amount_or_a_service()
        {
            // The details rule reads the parent request from the "Parent" item; only a parent with
            // CreateGroupTransaction set makes an amount or a service required.
            var group = new Dictionary<object, object> { ["Parent"] = new AddTransactionRequest { CreateGroupTransaction = true } };

            Assert.Equal(new[] { "ServiceItemVariantId" }, Failed(new TransactionDetails(), group));
            Assert.Empty(Failed(new TransactionDetails { Amount = 10 }, group));
            Assert.Empty(Failed(new TransactionDetails { ServiceItemVariantId = 3 }, group));
            Assert.Empty(Failed(new TransactionDetails(), new Dictionary<object, object> { ["Parent"] = new AddTransactionRequest() }));
        }

        [Fact]
        public void A_service_needs_a_non_negative_quantity_and_both_posting_times_or_none()
        {
            // A quantity of -1 fails and 0 passes; a single posting time flags both TimeStart and
            // TimeEnd.
            Assert.Equal(new[] { "Quantity" }, Failed(new AddServiceRequest { Quantity = -1 }));
            Assert.Empty(Failed(new AddServiceRequest { Quantity = 0, TimeStart = TimeSpan.FromHours(10), TimeEnd = TimeSpan.FromHours(11) }));
            Assert.Equal(new[] { "TimeStart", "TimeEnd" }, Failed(new AddServiceRequest { TimeStart = TimeSpan.FromHours(10) }));
            Assert.Equal(new[] { "TimeStart", "TimeEnd" }, Failed(new AddServiceRequest { TimeEnd = TimeSpan.FromHours(10) }));
        }

        [Fact]
        public void Stay_dates_cannot_move_while_the_change_is_limited_to_dates()
        {
            var booking = new BookingModel { StayInfo = Stay() };
            // A limit from Arrival with no end, passed with false as the last argument: moving
            // departure by a day fails on ApplyDateRange, but a rate change does not.
            var limit = new OpenDateRange(Arrival, null);

            Assert.Equal(new[] { "ApplyDateRange" }, Failed(new ChangeStayInfoRequest(booking, Stay(days: 3), limit, false)));
            Assert.Empty(Failed(new ChangeStayInfoRequest(booking, Stay(rateId: 2), limit, false)));
            // An empty range with true as the last argument lets the dates move.
            Assert.Empty(Failed(new ChangeStayInfoRequest(booking, Stay(days: 3), new OpenDateRange(), true)));
        }

        [Fact]
        public void A_stay_change_flags_what_differs_and_a_new_room_type_is_a_new_room()
        {
            var booking = new BookingModel { StayInfo = Stay() };

            // Changing the room type also flags the room and the manual pricing reason, but leaves
            // rate, dates, layout and packages unflagged.
            var roomType = new ChangeStayInfoRequest(booking, Stay(roomTypeId: 2)).BuildUpdateRequest();
            Assert.True(roomType.ChangeRoomType && roomType.ChangeRoom && roomType.ChangeManualPricingReasonId);
            Assert.False(roomType.ChangeRate || roomType.ChangeDateIn || roomType.ChangeDateOut || roomType.ChangeLayout || roomType.ChangePackages);

            // A new room plus a third night flags the room and the departure only; the arrival is
            // unchanged, so ChangeDateIn stays false.
            var roomAndDates = new ChangeStayInfoRequest(booking, Stay(roomId: 102, days: 3)).BuildUpdateRequest();
            Assert.True(roomAndDates.ChangeRoom && roomAndDates.ChangeDateOut);
            Assert.False(roomAndDates.ChangeRoomType || roomAndDates.ChangeDateIn || roomAndDates.ChangeManualPricingReasonId);

            // A rate change also flags the manual pricing reason.
            var rate = new ChangeStayInfoRequest(booking, Stay(rateId: 2)).BuildUpdateRequest();
            Assert.True(rate.ChangeRate && rate.ChangeManualPricingReasonId);
        }

        [Fact]
        public void A_new_stay_price_needs_a_reason_and_exactly_one_of_daily_and_total()
        {
            // An empty price change fails on the reason and on both prices; setting both prices
            // still fails on both.
            Assert.Equal(new[] { "ReasonId", "NewPrice", "NewTotalPrice" }, Failed(new ChangeStayPriceRequest()));
            Assert.Equal(new[] { "NewPrice", "NewTotalPrice" }, Failed(new ChangeStayPriceRequest { ReasonId = 1, NewPrice = 10, NewTotalPrice = 20 }));
            Assert.Empty(Failed(new ChangeStayPriceRequest { ReasonId = 1, NewTotalPrice = 20 }));
            // Dropping the overridden price needs no reason and no price.
            Assert.Empty(Failed(new ChangeStayPriceRequest { DropOverridenPrice = true }));
        }

        [Fact]
        public void A_stay_price_range_must_end_after_it_starts()
        {
            // A range that starts and ends at Arrival gives two failures; moving the end a day
            // later clears them.
            var request = new ChangeStayPriceRequest { DropOverridenPrice = true, ApplyDateRange = new OpenDateRange(Arrival, Arrival) };

            Assert.Equal(2, Failed(request).Length);
            request.ApplyDateRange.DateTimeTo = Arrival.AddDays(1);
            Assert.Empty(Failed(request));
        }

        [Fact]
        public void A_group_needs_a_name_and_is_active_while_a_reservation_is()
        {
            // The group fails on Name until one is set.
            var group = new GroupBookingModel(new GroupBooking());
            Assert.Equal(new[] { "Name" }, Failed(group));
            group.GroupBooking.Name = "Конференция";
            Assert.Empty(Failed(group));

            Assert.False(group.HasActiveReservations());
            // A cancelled reservation leaves the group inactive; a reservation with status Out
            // makes it active.
            group.Reservations.Add(new ReservationDto { Status = ReservationStatus.Cancel.Code });
            Assert.False(group.HasActiveReservations());
            group.Reservations.Add(new ReservationDto { Status = ReservationStatus.Out.Code });
            Assert.True(group.HasActiveReservations());
        }
    }
}
