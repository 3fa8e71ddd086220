using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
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
        public void Folio_link_opens_the_owner_page_at_the_folio_and_encodes_the_text()
        {
            var info = new FolioInfo { GenericNo = "1024", Name = "Main", Type = FolioType.Booking };
            var href = WebUtility.HtmlEncode(HyperlinkGenerator.OpenBooking("1024", BookingLink.AnchorFolio));

            Assert.Equal($"<a href='{href}'>1024-Main</a>", info.FormatFolioLink());
            Assert.Equal($"<a href='{href}'>&lt;b&gt;</a>", info.FormatFolioLink("<b>"));
        }

        [Fact]
        public void A_folio_of_no_known_owner_type_has_no_link()
        {
            Assert.Throws<NotSupportedException>(() => FolioLinkFormatter.Format("1", FolioType.None));
        }

        [Fact]
        public void Folio_snapshots_are_the_same_folio_when_ids_match()
        {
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

            Assert.Equal(new DateRange(new DateTime(2024, 3, 1, 9, 0, 0), new DateTime(2024, 3, 4)), extra.StayDateRange);
            Assert.Equal("101", extra.RoomNo);
            Assert.Equal("InHouse", extra.BookingStatus);
            Assert.Null(extra.Tags);
        }

        [Fact]
        public void Preauthorizations_are_grouped_by_reference_with_their_status()
        {
            var folio = FolioOf(
                Card(-500, CreditCardOperationType.Preauthorization, "R1"),
                Card(-200, CreditCardOperationType.AdditionalPreauthorization, "R1"),
                Card(-300, CreditCardOperationType.Preauthorization, "R2", CorrectionKind.Manual),
                Card(-100, CreditCardOperationType.Preauthorization, "R3", CorrectionKind.Manual),
                Card(-100, CreditCardOperationType.AdditionalPreauthorization, "R3"),
                Card(-50, CreditCardOperationType.Payment, "R4"));

            var preauths = new FolioPreauthManager(folio).GetPreauthorizations().ToDictionary(p => p.PreauthorizationReferenceNumber);

            Assert.Equal(new[] { "R1", "R2", "R3" }, preauths.Keys);
            Assert.Equal(500, preauths["R1"].Amount);
            Assert.Equal("A-R1", preauths["R1"].AuthCode);
            Assert.Equal(PreauthorizationStatus.Created, preauths["R1"].Status);
            Assert.Equal(PreauthorizationStatus.Cancelled, preauths["R2"].Status);
            Assert.Equal(PreauthorizationStatus.Closed, preauths["R3"].Status);
        }
    }
}
