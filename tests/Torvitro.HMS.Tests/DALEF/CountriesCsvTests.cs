/*
 * Tests that seeding a list-backed context with one active property loads the embedded country
 * list. Russia comes first by sort order and is tied to the resident country type, and numerical
 * codes are kept as text.
 */
using System.Linq;
using Torvitro.HMS.DAL.EF.Seeding;
using Torvitro.HMS.Entities.Dictionaries;
using Xunit;

namespace Torvitro.HMS.Tests.DALEF
{
    public class CountriesCsvTests
    {
        [Fact]
        public void Seeding_loads_the_embedded_countries_with_russia_first_and_codes_kept_as_text()
        {
            var context = new ListTorvitroContext().With(new Property { Id = 1, Code = "MAIN", IsActive = true });

            Seeder.SeedWithValues(context);

            var countries = context.Countries.OrderBy(c => c.SortOrder).ToList();
            var russia = countries.First();
            // Russia sorts first and "?" second.
            Assert.Equal(new[] { "RUS", "?" }, countries.Take(2).Select(c => c.Code));
            Assert.Equal("Российская Федерация", russia.FullName);
            Assert.Equal("RU", russia.Alfa2);
            Assert.Equal("643", russia.NumericalCode);
            // "031" keeps its leading zero, which a numeric column would lose.
            Assert.Equal("031", countries.Single(c => c.Alfa3 == "AZE").NumericalCode);
            Assert.Equal(context.CountryTypes.Single(t => t.SystemCode == CountryType.SysResident).Id, russia.CountryTypeId);
        }
    }
}
