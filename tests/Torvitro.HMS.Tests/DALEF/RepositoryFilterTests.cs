using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Clients;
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
    }
}
