using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Clients;
using Quirco.Common.Infrastructure.PhoneticSearch;
using Torvitro.HMS.DAL.EF.Repositories;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Xunit;

namespace Torvitro.HMS.Tests.DALEF
{
    public class RepositoryFilterTests
    {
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

        private static List<long> Guests(GuestProfileFilter filter, params GuestProfile[] guests) =>
            new GuestProfileRepository(new ListTorvitroContext().With(guests), null, null, null, null, null, new PhoneticProcessor()).GetByFilter(filter).Select(g => g.Id).ToList();

        [Fact]
        public void CompaniesAreFoundByNameAmongOpenProfiles()
        {
            var repository = CompanyRepository(Company(1, "Альфа"), Company(2, "Альфа-Тур", status: "CLOSED"), Company(3, "Бета"));

            var found = repository.GetByFilter(new CompanyProfileFilter { Query = "Альфа", ShowArchive = false });

            Assert.Equal(new long[] { 1 }, found.Select(c => c.Id));
        }

        [Fact]
        public void InnMatchesWholeOrBeforeSlashAndKppAlsoAcceptsEmpty()
        {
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
            var repository = CompanyRepository(Company(1, "A", tags: "/15/"), Company(2, "B", tags: "/3/5/"));

            var found = repository.GetByFilter(new CompanyProfileFilter { TagIds = new List<long> { 5 }, ShowArchive = true });

            Assert.Equal(new long[] { 2 }, found.Select(c => c.Id));
        }

        [Fact]
        public void AuthorityOrganCodeWithoutDashIsRetriedWithDash()
        {
            var context = new ListTorvitroContext().With(new AuthorityOrgan { Id = 7, AuthorityOrganCode = "770-001", Name = "ОВД" });
            var repository = new AuthorityOrganRepository(context, null, null, null);

            Assert.Equal(7, repository.GetByCode("770001").Id);
            Assert.Null(repository.GetByCode("77"));
        }

        [Fact]
        public void ActivePropertyDictionaryLeavesOutInactiveDeletedAndOtherProperties()
        {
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

            Assert.Equal(new long[] { 5, 2, 1 }, Guests(new GuestProfileFilter { LastName = "Иванов" }, guests));
            Assert.Equal(new long[] { 3, 5 }, Guests(new GuestProfileFilter { FullName = "Иванов Ив", IncludeClosed = true }, guests));
            Assert.Equal(new long[] { 2 }, Guests(new GuestProfileFilter { LastName = "Иванов", Skip = 1, Limit = 1 }, guests));
        }

        [Fact]
        public void A_query_matches_any_name_part_or_the_end_of_the_number()
        {
            var guests = new[] { Guest(1, "Сидоров", "Олег"), Guest(2, "Кузнецов", "Сидор"), Guest(13, "Орлов", "Павел"), Guest(4, "Орлова", "Анна") };

            Assert.Equal(new long[] { 2, 1 }, Guests(new GuestProfileFilter { Query = "Сидор" }, guests));
            Assert.Equal(new long[] { 13 }, Guests(new GuestProfileFilter { Query = "3" }, guests));
        }

        [Fact]
        public void Fuzzy_search_matches_the_phonetic_keys_instead_of_the_names()
        {
            var alike = Guest(1, "Ivanov", "Ivan");
            alike.PhoneticLastName = new PhoneticProcessor().Process("Иванов");

            Assert.Equal(new long[] { 1 }, Guests(new GuestProfileFilter { LastName = "Иванов", FuzzySearch = true }, alike, Guest(2, "Иванов", "Иван")));
        }
    }
}
