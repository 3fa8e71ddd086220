/*
 * Holds one line of a rate price report: room type code, guest class, adult count, packages and
 * optional prices.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using OfficeOpenXml;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate
{
    public class RatePricesReportRow
    {
        public string RoomTypeCode { get; set; }
        public string GuestClass { get; set; }
        public int AdultCount { get; set; }
        public string[] Packages { get; set; }
        public decimal?[] Prices;
    }
}
