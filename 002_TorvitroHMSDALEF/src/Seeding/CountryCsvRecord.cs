/*
 * Holds one country row from a seeding CSV, with each column kept as a plain string.
 */
namespace Torvitro.HMS.DAL.EF.Seeding
{
    public class CountryCsvRecord
    {
		public string Alfa3 { get; set; }
		public string Shortname { get; set; }
		public string Fullname { get; set; }
		public string Alfa2 { get; set; }
		public string Code { get; set; }
	}
}
