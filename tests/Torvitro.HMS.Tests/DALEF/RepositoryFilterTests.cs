/*
 * Tests repository filters and lookups against an in-memory context, filled through With, so each
 * query runs over plain lists. Builders make open company and guest profiles whose generic numbers
 * are derived from their ids. Each test seeds a few rows that differ in one filtered attribute,
 * then asserts the ids or values that come back, in order, so sorting and paging are checked as
 * well. Repository dependencies other than the context are passed as null; the guest repository
 * also gets a real phonetic processor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quirco.Common.Entities.Logging;
using Torvitro.HMS.BL.Contracts.Booking.Groups;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.DAL.EF;
using Torvitro.HMS.DAL.EF.Log;
using Quirco.Common.Infrastructure.PhoneticSearch;
using Torvitro.HMS.DAL.EF.Repositories;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Unity;
using Xunit;

namespace Torvitro.HMS.Tests.DALEF
{
    public class RepositoryFilterTests
    {
        /// <summary>
        /// Company builder: NameOnFolio repeats the name, GenericNo is "C" plus the id, and the
        /// contact list is empty rather than null.
        /// </summary>
        private static CompanyProfile Company(long id, string name, string inn = null, string kpp = null, string status = "OPEN", string tags = null)
        {
            return new CompanyProfile
            {
                Id = id, Name = name, NameOnFolio = name, GenericNo = "C" + id, TaxIdentificationNumber = inn, Kpp = kpp,
                Status = status, SerializedTags = tags, ContactInfos = new List<CompanyContactInfo>()
            };
        }

        private static CompanyProfileRepository CompanyRepository(params CompanyProfile[] companies)
        {
            return new CompanyProfileRepository(new ListTorvitroContext().With(companies), null, null, null);
        }

        private static GuestProfile Guest(long id, string lastName, string firstName, string status = "OPEN") =>
            new GuestProfile { Id = id, LastName = lastName, FirstName = firstName, MiddleName = "", GenericNo = "G" + id, Status = status };

        /// <summary>
        /// Runs the filter on a fresh guest repository and returns the ids in result order, so the
        /// assertions check ordering as well as membership.
        /// </summary>
        private static List<long> Guests(GuestProfileFilter filter, params GuestProfile[] guests) =>
            new GuestProfileRepository(new ListTorvitroContext().With(guests), null, null, null, null, null, new PhoneticProcessor()).GetByFilter(filter).Select(g => g.Id).ToList();

        [Fact]
        public void CompaniesAreFoundByNameAmongOpenProfiles()
        {
            // "Альфа-Тур" also matches the query but is CLOSED, and ShowArchive false leaves it
            // out; "Бета" does not match.
            var repository = CompanyRepository(Company(1, "Альфа"), Company(2, "Альфа-Тур", status: "CLOSED"), Company(3, "Бета"));

            var found = repository.GetByFilter(new CompanyProfileFilter { Query = "Альфа", ShowArchive = false });

            Assert.Equal(new long[] { 1 }, found.Select(c => c.Id));
        }

        [Fact]
        public void InnMatchesWholeOrBeforeSlashAndKppAlsoAcceptsEmpty()
        {
            // With INN "7701", companies 1 and 4 match whole and company 2 matches on the part
            // before the slash, while the longer "77011" of company 3 does not. With KPP "770101",
            // company 1 matches, company 2 passes because its KPP is empty, and company 4 with
            // "999999" drops out, giving 1 and 2.
            var repository = CompanyRepository(
                Company(1, "A", "7701", "770101"),
                Company(2, "B", "7701/2", ""),
                Company(3, "C", "77011", "770101"),
                Company(4, "D", "7701", "999999"));

            var found = repository.GetByFilter(new CompanyProfileFilter { INN = "7701", KPP = "770101", ShowArchive = true });

            Assert.Equal(new long[] { 1, 2 }, found.Select(c => c.Id));
        }

        [Fact]
        public void TagFilterMatchesWholeTagIdsOnly()
        {
            // Tags are stored as slash-delimited ids, so tag 5 must match "/3/5/" but not the
            // substring inside "/15/".
            var repository = CompanyRepository(Company(1, "A", tags: "/15/"), Company(2, "B", tags: "/3/5/"));

            var found = repository.GetByFilter(new CompanyProfileFilter { TagIds = new List<long> { 5 }, ShowArchive = true });

            Assert.Equal(new long[] { 2 }, found.Select(c => c.Id));
        }

        [Fact]
        public void AuthorityOrganCodeWithoutDashIsRetriedWithDash()
        {
            // The code is stored as "770-001"; the lookup "770001" without a dash still finds it,
            // and "77" returns null rather than throwing.
            var context = new ListTorvitroContext().With(new AuthorityOrgan { Id = 7, AuthorityOrganCode = "770-001", Name = "ОВД" });
            var repository = new AuthorityOrganRepository(context, null, null, null);

            Assert.Equal(7, repository.GetByCode("770001").Id);
            Assert.Null(repository.GetByCode("77"));
        }

        [Fact]
        public void ActivePropertyDictionaryLeavesOutInactiveDeletedAndOtherProperties()
        {
            // Expected result: sources 2 and 1 in SortOrder (1 before 2). Source 3 is inactive,
            // source 4 has a DeletedDate, and source 5 belongs to property 2.
            var context = new ListTorvitroContext().With(
                new BookingSource { Id = 1, PropertyId = 1, Name = "b", SortOrder = 2 },
                new BookingSource { Id = 2, PropertyId = 1, Name = "a", SortOrder = 1 },
                new BookingSource { Id = 3, PropertyId = 1, Name = "off", IsActive = false },
                new BookingSource { Id = 4, PropertyId = 1, Name = "gone", DeletedDate = System.DateTime.Today },
                new BookingSource { Id = 5, PropertyId = 2, Name = "other" });
            var repository = new BookingSourceRepository(context, null, null, null);

            Assert.Equal(new long[] { 2, 1 }, repository.GetAllActive(1).Select(b => b.Id));
        }

        [Fact]
        public void Guests_are_found_by_name_prefixes_among_open_profiles_ordered_by_name()
        {
            var guests = new[] { Guest(1, "Иванова", "Анна"), Guest(2, "Иванов", "Пётр"), Guest(3, "Иванов", "Иван", "CLOSED"), Guest(4, "Петров", "Иван"), Guest(5, "Иванов", "Иван") };

            // "Иванов" works as a prefix, so it also matches "Иванова". The closed profile 3 and
            // "Петров" are left out. Sorting by name gives Иванов Иван (5), Иванов Пётр (2),
            // Иванова Анна (1).
            Assert.Equal(new long[] { 5, 2, 1 }, Guests(new GuestProfileFilter { LastName = "Иванов" }, guests));
            // The full name splits into a last-name part and a first-name prefix "Ив", which rules
            // out Пётр and Анна. IncludeClosed brings back profile 3, and the two identical names
            // come back as 3 then 5.
            Assert.Equal(new long[] { 3, 5 }, Guests(new GuestProfileFilter { FullName = "Иванов Ив", IncludeClosed = true }, guests));
            // Skip 1 and Limit 1 over the ordered 5, 2, 1 give 2, so paging applies after sorting.
            Assert.Equal(new long[] { 2 }, Guests(new GuestProfileFilter { LastName = "Иванов", Skip = 1, Limit = 1 }, guests));
        }

        [Fact]
        public void A_query_matches_any_name_part_or_the_end_of_the_number()
        {
            var guests = new[] { Guest(1, "Сидоров", "Олег"), Guest(2, "Кузнецов", "Сидор"), Guest(13, "Орлов", "Павел"), Guest(4, "Орлова", "Анна") };

            // "Сидор" matches the last name of guest 1 and the first name of guest 2. Кузнецов
            // sorts before Сидоров, so the order is 2 then 1.
            Assert.Equal(new long[] { 2, 1 }, Guests(new GuestProfileFilter { Query = "Сидор" }, guests));
            // The generic numbers are G1, G2, G13 and G4, and only G13 ends in "3".
            Assert.Equal(new long[] { 13 }, Guests(new GuestProfileFilter { Query = "3" }, guests));
        }

        [Fact]
        public void Fuzzy_search_matches_the_phonetic_keys_instead_of_the_names()
        {
            // Guest 1 has Latin names but the phonetic key of the Cyrillic surname, while guest 2
            // has matching Cyrillic names and no phonetic key. Only guest 1 is expected, so fuzzy
            // search compares the stored keys.
            var alike = Guest(1, "Ivanov", "Ivan");
            alike.PhoneticLastName = new PhoneticProcessor().Process("Иванов");

            Assert.Equal(new long[] { 1 }, Guests(new GuestProfileFilter { LastName = "Иванов", FuzzySearch = true }, alike, Guest(2, "Иванов", "Иван")));
        }

        [Fact]
        public void A_custom_field_value_that_no_company_has_finds_no_company()
        {
            var company = Company(1, "A");
            company.CustomFieldValues = new List<CustomFieldValue> { new CustomFieldValue { CustomFieldId = 3, StringValue = "x" } };
            var repository = CompanyRepository(company);

            // The matching field id and string value give company 1; an unmatched value gives
            // null, not an exception.
            Assert.Equal(1, repository.GetCompanyProfileIdByCustomField(CustomFieldType.String, new CustomFieldValue { CustomFieldId = 3, StringValue = "x" }));
            Assert.Null(repository.GetCompanyProfileIdByCustomField(CustomFieldType.String, new CustomFieldValue { CustomFieldId = 3, StringValue = "y" }));
        }

        /// <summary>
        /// Each booking has one active quota, starting on fromDay and ending two days later, plus
        /// empty company and folio objects.
        /// </summary>
        private static GroupBooking Group(long id, int fromDay) => new GroupBooking
        {
            Id = id, CompanyProfile = new CompanyProfile(), PayingCompanyProfile = new CompanyProfile(), Folio = new Folio(),
            Quotas = new List<Quota> { new Quota { IsActive = true, Range = new DateRange(new DateTime(2024, 3, fromDay), new DateTime(2024, 3, fromDay + 2)) } }
        };

        [Fact]
        public void A_group_booking_limit_keeps_the_latest_bookings_within_the_date_range()
        {
            // The quotas cover days 1–3, 2–4, 3–5 and 10–12. Range 1–6 leaves out booking 4, and
            // Limit 2 keeps the latest two, 3 then 2.
            var context = new ListTorvitroContext().With(Group(1, 1), Group(2, 2), Group(3, 3), Group(4, 10));
            var filter = new GroupBookingFilter { Limit = 2, Range = new OpenDateRange(new DateTime(2024, 3, 1), new DateTime(2024, 3, 6)) };

            Assert.Equal(new long[] { 3, 2 }, new GroupBookingRepository(context, null, null, null).FindGroupBookings(filter).Select(g => g.GroupBookingId));
        }

        [Fact]
        public void A_stay_that_starts_when_another_ends_in_the_room_takes_no_guests_from_it()
        {
            // Each stay is a reserved booking with one female guest, in a room whose parent room
            // type is 7.
            ReservationTimeline Stay(long roomId, int fromDay, int toDay) => new ReservationTimeline
            {
                DateRange = new DateRange(new DateTime(2024, 3, fromDay), new DateTime(2024, 3, toDay)),
                SharedTimeline = new SharedTimeline { RoomId = roomId, Room = new Room { RoomType = new RoomType { ParentRoomTypeId = 7 } } },
                Reservation = new Reservation { Status = "RES", ReservationGuests = new List<ReservationGuest> { new ReservationGuest { Sex = "F" } } }
            };
            // The query range ends on day 10. Room 5's stay starts on day 10 and is expected to be
            // left out, while room 6's stay, days 9–11, overlaps the range.
            var timelines = new[] { Stay(5, 10, 12), Stay(6, 9, 11) };
            // Link each shared timeline back to its own timeline, so the relation is set from both
            // sides.
            foreach (var timeline in timelines)
                timeline.SharedTimeline.Timelines = new List<ReservationTimeline> { timeline };

            var rooms = new ReservationTimelineRepository(new ListTorvitroContext().With(timelines), null, null, null)
                .GetRoomsGuestsGendersAndAges(7, new DateRange(new DateTime(2024, 3, 8), new DateTime(2024, 3, 10)), null);

            Assert.Equal(new long[] { 6 }, rooms.Select(r => r.RoomId));
        }

        [Fact]
        public void Non_zero_closed_folios_are_those_of_the_given_property()
        {
            // A processed transaction of 100 posted to a closed folio with the given number, under
            // the given property.
            Transaction Posted(long propertyId, string folioNo) => new Transaction
            {
                PropertyId = propertyId, Status = TransactionStatus.Processed.Code, LocalCurrencyAmount = 100,
                FolioPocket = new FolioPocket { Folio = new Folio { GenericNo = folioNo, Status = FolioStatus.Closed.Code } }
            };
            var context = new ListTorvitroContext().With(Posted(1, "F1"), Posted(2, "F2"));

            Assert.Equal(new[] { "F1" }, new FolioRepository(context, null, null, null).GetNonZeroBalanceClosedFolios(1));
        }

        private static EntityChangeLogEntry Entry(long systemId, string entityType) =>
            new EntityChangeLogEntry { SystemId = systemId, EntityType = entityType, Author = "", EntityDisplayName = "" };

        [Fact]
        public void The_change_log_total_counts_the_entries_that_all_filters_let_through()
        {
            var context = new ListTorvitroContext().With(Entry(1, "A"), Entry(1, "A"), Entry(0, "B"), Entry(1, "B"));
            // The logger gets its unit of work from a Unity container, with the in-memory context
            // registered as ITorvitroUnitOfWork.
            var logger = new SqlServerRepositoryLogger(new UnityContainer().RegisterInstance<ITorvitroUnitOfWork>(context));

            var page = logger.GetEntriesWithTotalCount(new LoggingFilter { SystemId = 1, EntityType = "B", Take = 1 });

            // RowCount is expected to be 2 while Take 1 limits the page to one entry, so the total
            // is counted before paging.
            Assert.Equal(2, page.RowCount);
            Assert.Single(page.EntityChangeLogEntries);
        }
    }
}
