/*
 * Flattens one package on one booking timeline item into a printable row, pairing the timeline's
 * dates and stay type with the package's code, name and money figures. All values are read once in
 * the constructor, which needs both a timeline and a package.
 */
using Torvitro.HMS.Desktop.BookingModule.Booking.Timelines;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.PrintableForms
{
    public class PrintableReservationPackagesDto
    {
        public PrintableReservationPackagesDto(BookingTimelineItemViewModel timeline, BookingPackageViewModel package)
        {
            TimelineDateStart = timeline.DateFrom;
            TimelineDateEnd = timeline.DateTo;
            StayType = timeline.StayType.ToString();
            PackageCode = package.Package.Code;
            PackageName = package.Package.Name;
            PackageCostBeforeCorrection = package.Amount.Amount;
            PackageCorrectionAmount = package.CorrectionAmount.Amount;
            // The total is the base plus the correction. For example, 100 with a correction of -15
            // gives 85.
            PackageTotalCost = PackageCostBeforeCorrection + PackageCorrectionAmount;
            // The included tax is summed the same way, as the package's tax plus the correction's
            // tax.
            PackageTotalIncludedTaxAmount = package.IncludedTaxAmount + package.CorrectionIncludedTaxAmount;
        }
        public System.DateTime TimelineDateStart { get; set; }
        public System.DateTime TimelineDateEnd { get; set; }
        public string StayType { get; set; }
        public string PackageCode { get; set; }
        public string PackageName { get; set; }
        public decimal PackageCostBeforeCorrection { get; set; }
        public decimal PackageCorrectionAmount { get; set; }
        public decimal PackageTotalCost { get; set; }
        public decimal PackageTotalIncludedTaxAmount { get; set; }
        /// <summary>
        /// The constructor does not set this, so it stays 0 unless a caller assigns it.
        /// </summary>
        public int DayNo { get; set; }
    }
}
