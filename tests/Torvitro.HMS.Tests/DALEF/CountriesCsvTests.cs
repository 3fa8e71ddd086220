using System.IO;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration;
using Torvitro.HMS.DAL.EF;
using Torvitro.HMS.DAL.EF.Seeding;
using Xunit;

namespace Torvitro.HMS.Tests.DALEF
{
    public class CountriesCsvTests
    {
        [Fact]
        public void EmbeddedCountriesMapByHeaderAndKeepCodesAsText()
        {
            // Read the way Seeder.InsertCountries reads: ';' delimiter and the class map.
            using (var stream = typeof(TorvitroContext).Assembly.GetManifestResourceStream("Torvitro.HMS.DAL.EF.countries.csv"))
            using (var reader = new StreamReader(stream))
            {
                var csvReader = new CsvReader(reader, new Configuration { Delimiter = ";" });
                csvReader.Configuration.RegisterClassMap<CsvCountryProfileClassMap>();
                var records = csvReader.GetRecords<CountryCsvRecord>().ToList();

                var russia = records.Single(r => r.Alfa3 == "RUS");
                Assert.Equal("Россия", russia.Shortname);
                Assert.Equal("Российская Федерация", russia.Fullname);
                Assert.Equal("RU", russia.Alfa2);
                Assert.Equal("643", russia.Code);
                Assert.Equal("031", records.Single(r => r.Alfa3 == "AZE").Code);
            }
        }
    }
}
