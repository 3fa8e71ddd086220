/*
 * Tells CsvHelper which upper-case CSV header feeds each CountryCsvRecord property when country
 * rows are read for seeding.
 */
using CsvHelper.Configuration;

namespace Torvitro.HMS.DAL.EF.Seeding
{
	public class CsvCountryProfileClassMap : ClassMap<CountryCsvRecord>
	{

		public CsvCountryProfileClassMap()
		{
			Map(m => m.Alfa3, true).Name("ALFA3");
			Map(m => m.Shortname, true).Name("SHORTNAME");
			Map(m => m.Fullname, true).Name("FULLNAME");
			Map(m => m.Alfa2, true).Name("ALFA2");
			Map(m => m.Code, true).Name("CODE");
		}
	}
}
