/*
 * Builds a flat, print-ready summary of one package booked on a reservation timeline. Dates and
 * stay type come from the timeline, and code and name come from the package dictionary. Cost,
 * correction and included-tax totals are summed in the local currency over the package's
 * non-deleted service items and their inverse-correction transactions.
 */
namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Reservation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Torvitro.HMS.Entities;
    using Torvitro.HMS.Entities.Dictionaries;

    public class PrintablePackageDto
    {
        /// <summary>
        /// Leaves every property at its default; only the other constructor fills them.
        /// </summary>
        public PrintablePackageDto()
        {
        }

        public PrintablePackageDto(
            ReservationTimeline timeline, ReservationTimelinePackage package, IDictionaryRegistry dictionaries)
        {
            // Deleted service items are dropped once here, so every sum below covers only live
            // items.
            var services =
                new List<Service>(package.ServiceItems.Where(si => !si.IsDeleted));
            this.TimelineDateStart = timeline.DateRange.DateTimeFrom;
            this.TimelineDateEnd = timeline.DateRange.DateTimeTo;
            this.StayType = timeline.StayType.ToString();
            var dict = dictionaries.GetById<Package>(package.PackageId);
            this.PackageCode = dict.Code;
            this.PackageName = dict.Name;
            // Each item contributes amount times count, so items of 100 × 2 and 50 × 1 give 250.
            this.PackageCostBeforeCorrection =
                services.Sum(si => (si.LocalCurrencyAmount) * si.Count);
            // Only live inverse transactions with a negative amount count, so this is zero or
            // below; items whose Transactions is null add nothing.
            this.PackageCorrectionAmount =
                services.Where(si => si.Transactions != null)
                        .SelectMany(si => si.Transactions)
                        .Where(t => !t.IsDeleted && t.CorrectionKind == CorrectionKind.Inverse && t.LocalCurrencyAmount < 0)
                        .Sum(t => t.LocalCurrencyAmount);
            // With the 250 above and one inverse transaction of -30, the total is 220.
            this.PackageTotalCost = this.PackageCostBeforeCorrection + this.PackageCorrectionAmount;
            var taxesSum =
                services.Sum(si => (si.GetIncludedTaxAmount()) * si.Count);
            // Tax from inverse corrections, already in taxesSum with every live transaction, is
            // taken out, as their amounts never reach PackageCostBeforeCorrection.
            var corrsSum =
                services.Where(si => si.Transactions != null)
                        .SelectMany(si => si.Transactions.Where(t => !t.IsDeleted && t.CorrectionKind == CorrectionKind.Inverse && t.LocalCurrencyAmount != 0))
                        .Sum(t => (t.IncludedTaxAmount));
            taxesSum -= corrsSum;
            // This adds back the tax of negative-amount inverse transactions that were removed
            // just above, so the only net change to taxesSum is the removal of tax on
            // positive-amount ones. For example, with taxesSum 40 and inverse taxes of 4 (positive
            // amount) and -2 (negative amount), the result is 40 - 2 + (-2) = 36.
            var corrTaxSum = services.Where(si => si.Transactions != null)
                        .SelectMany(si => si.Transactions)
                        .Where(t => !t.IsDeleted && t.CorrectionKind == CorrectionKind.Inverse && t.LocalCurrencyAmount < 0)
                        .Sum(t => t.IncludedTaxAmount);
            this.PackageTotalIncludedTaxAmount = taxesSum + corrTaxSum;
        }

        public DateTime TimelineDateStart { get; set; }

        public DateTime TimelineDateEnd { get; set; }

        public string StayType { get; set; }

        public string PackageCode { get; set; }

        public string PackageName { get; set; }

        public decimal PackageCostBeforeCorrection { get; set; }

        public decimal PackageCorrectionAmount { get; set; }

        public decimal PackageTotalCost { get; set; }

        public decimal PackageTotalIncludedTaxAmount { get; set; }
    }
}
