/*
 * Tests three parsers: splitting a free-text full name into name parts, splitting a document
 * number into series and number, and the property configuration's round trip through XML,
 * including defaults for a group that was saved as null.
 */
using Torvitro.HMS.BL.Contracts.Booking.Shared;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities.Dictionaries;
using Xunit;

namespace Torvitro.HMS.Tests.BLContracts
{
    public class ParsingTests
    {
        [Fact]
        public void A_full_name_splits_into_last_first_and_the_rest_as_middle_name()
        {
            // Surrounding spaces are trimmed. The first word is the last name, the second is the
            // first name, and every remaining word joins the middle name.
            var filter = new GuestProfileFilter { FullName = " Иванов Иван Петрович мл " };
            Assert.Equal(("Иванов", "Иван", "Петрович мл"), (filter.LastName, filter.FirstName, filter.MiddleName));
            Assert.Equal("Иванов Иван Петрович мл", filter.FullName);

            // An empty full name leaves the previously parsed parts in place.
            filter.FullName = "";
            Assert.Equal("Иванов", filter.LastName);
            filter.FullName = "Петров Пётр Петрович";
            Assert.Equal(("Петров", "Пётр", "Петрович"), (filter.LastName, filter.FirstName, filter.MiddleName));
            // A single word fills only the last name; the other parts become empty strings rather
            // than null.
            filter.FullName = "Петров";
            Assert.Equal(("Петров", "", ""), (filter.LastName, filter.FirstName, filter.MiddleName));
        }

        [Fact]
        public void A_document_number_gives_its_series_before_the_first_space()
        {
            SharedBookingItem Guest(string document) => new SharedBookingItem { GuestName = "Иванов Иван", GuestDocumentNumber = document };

            // After trimming, the text before the first space is the series ("45") and the rest is
            // the number ("06 123456").
            var passport = Guest(" 45 06 123456 ").GetReservationGuest().DocumentData;
            Assert.Equal(("45", "06 123456"), (passport.DocumentSeries, passport.DocumentNumber));

            var plain = Guest("123456").GetReservationGuest().DocumentData;
            // Without a space there is no series, so the whole text is the number.
            Assert.Equal((null, "123456"), (plain.DocumentSeries, plain.DocumentNumber));

            // A whitespace-only number yields no document data at all.
            Assert.Null(Guest("   ").GetReservationGuest().DocumentData);
        }

        [Fact]
        public void Property_settings_survive_their_xml_and_missing_groups_get_defaults()
        {
            var property = new Property();
            property.Configuration.BookingSettings.DefaultLength = 3;
            property.Configuration.FolioSettings.FiscalizeAllAsSingleItem = true;
            // Configuration is assigned back before ConfigurationXml is read. The XML is then read
            // into a fresh Property to check that both edits survive.
            property.Configuration = property.Configuration;

            var read = new Property { ConfigurationXml = property.ConfigurationXml }.Configuration;
            Assert.Equal(3, read.BookingSettings.DefaultLength);
            Assert.True(read.FolioSettings.FiscalizeAllAsSingleItem);

            // A group saved as null comes back as a fresh settings object whose values are unset.
            var bare = PropertyConfiguration.FromXml(new PropertyConfiguration { BookingSettings = null }.ToXml());
            Assert.NotNull(bare.BookingSettings);
            Assert.Null(bare.BookingSettings.DefaultLength);
        }
    }
}
