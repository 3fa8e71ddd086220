/*
 * Flattens a marketing view model into plain strings for a printable form: a code and a name for
 * each of five lookups. Each lookup is read through null-conditional access, so an unset lookup
 * leaves both of its strings null instead of throwing.
 */
using Torvitro.HMS.Desktop.Common.Accounting.Folio;

namespace Torvitro.HMS.Desktop.Common.Accounting.PrintableForm
{
    public class PrintableMarketingDataDto
    {
        /// <summary>
        /// Only the nested lookups are null-guarded; a null marketingData throws on the first read.
        /// </summary>
        public PrintableMarketingDataDto(MarketingDataViewModel marketingData)
        {

            OpenCodeCode = marketingData.OpenCode?.Code;
            OpenCodeName = marketingData.OpenCode?.Name;

            TrackCodeCode = marketingData.TrackCode?.Code;
            TrackCodeName = marketingData.TrackCode?.Name;

            BookingSourceCode = marketingData.BookingSource?.Code;
            BookingSourceName = marketingData.BookingSource?.Name;

            GeoCodeCode = marketingData.GeoCode?.Code;
            GeoCodeName = marketingData.GeoCode?.Name;

            MarketSegmentCode = marketingData.MarketSegment?.Code;
            MarketSegmentName = marketingData.MarketSegment?.Name;
        }


        /// <summary>
        /// Values are copied once at construction, and no reference to the view model is kept.
        /// </summary>
        public string TrackCodeCode { get; set; }
        public string TrackCodeName { get; set; }

        public string OpenCodeCode { get; set; }
        public string OpenCodeName { get; set; }

        public string BookingSourceCode { get; set; }
        public string BookingSourceName { get; set; }

        public string GeoCodeCode { get;  set; }
        public string GeoCodeName { get; set; }

        public string MarketSegmentCode { get; set; }
        public string MarketSegmentName { get; set; }
    }
}
