/*
 * Converts a rate's prices between its view model and a flat Excel grid, with one row per room
 * type and guest class / guest count and one column per rate variant. The Excel constructor fills
 * Rows and RateVariantNames from a sheet, after which ApplyToRate writes those values into a rate
 * and asks the administration service to add any variants or matrix columns that are missing. The
 * view-model constructor flattens an existing rate into the same rows. SaveToExcel writes the rows
 * in the layout BuildReportFromExcel reads, so an exported sheet can be edited and loaded again.
 * Entry i of each row's Prices and Packages arrays belongs to the variant named
 * RateVariantNames[i].
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quirco.Common.Mvvm.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Quirco.SimpleLocalizer;
using System.Globalization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Rates;
using OfficeOpenXml;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate
{
    /// <summary>
    /// Represents rates report used for saving rates in tabular Excel format,
    /// building rates from Excel file
    /// and creating report from Rate viewModel.
    /// </summary>
    public class RatePricesReport
    {
        /// <summary>
        /// Resolves room type ids to codes and package codes to active packages when rows are
        /// matched against the rate.
        /// </summary>
        private DictionaryRegistry _dictionaries;
        /// <summary>
        /// Only the Excel constructor assigns this; the view-model constructor leaves it null, and
        /// ApplyToRate calls it when a variant or a matrix column has to be added.
        /// </summary>
        private readonly IAdministrationService _administrationService;
        private List<RatePricesReportRow> _rows;

        /// <summary>
        /// Rows of report.
        /// </summary>
        public List<RatePricesReportRow> Rows
        {
            get
            {
                // Created on first access, so callers never see a null list.
                if (_rows == null)
                {
                    _rows = new List<RatePricesReportRow>();
                }
                return _rows;
            }
        }

        /// <summary>
        /// Format of the two dates at the start of a variant name, as parsed in ApplyToRate.
        /// </summary>
        private static string DateFormat = "dd.MM.yy";

        /// <summary>
        /// Guest-class value that marks a row whose variant cells hold comma-separated package
        /// codes instead of prices.
        /// </summary>
        private const string PackagesName = "Packages";

        /// <summary>
        /// Kept in column order; index i lines up with Prices[i] and Packages[i] of every row.
        /// </summary>
        private List<string> _rateVariantNames;

        /// <summary>
        /// Names of rate variants.
        /// </summary>
        /// <remarks>
        /// It's the same as Date ranges of the rates.
        /// </remarks>
        public List<string> RateVariantNames
        {
            get
            {
                if (_rateVariantNames == null)
                {
                    _rateVariantNames = new List<string>();
                }
                return _rateVariantNames;
            }
        }

        #region Create report from Excel file
        private const int FirstRateVariantColumnIndex = 4; // room, guest, guestcount, B, V, ...

        /// <summary>
        /// Represenst rates report used for building rates from Excel file.
        /// </summary>
        /// <param name="dictionaries">Instance of <see cref="DictionaryRegistry"/> object.</param>
        /// <param name="administrationService"><see cref="IAdministrationService"/> interface instance.</param>
        /// <param name="excelFileName">Excel file name with rates in tabular format (rooms count, rates variants).</param>
        public RatePricesReport(DictionaryRegistry dictionaries, IAdministrationService administrationService, string excelFileName)
        {
            _dictionaries = dictionaries;
            _administrationService = administrationService;
            // The file is read at once, so Rows and RateVariantNames are filled when the
            // constructor returns, and errors from opening or parsing the file come out of the
            // constructor.
            BuildReportFromExcel(excelFileName);
        }

        private void BuildReportFromExcel(string excelFileName)
        {
            using (var excelPackage = new ExcelPackage(new System.IO.FileInfo(excelFileName)))
            {
                // Only the sheet at index 1 of the workbook is read.
                var worksheet = excelPackage.Workbook.Worksheets[1];

                // Header cells are read from the first variant column until the first empty one,
                // so a blank header cell ends the variant list and any columns after it are
                // ignored.
                for (int c = FirstRateVariantColumnIndex; worksheet.Cells[1, c].Value != null; c++)
                {
                    RateVariantNames.Add(worksheet.Cells[1, c].Value.ToString());
                }

                int rateVariantsCount = RateVariantNames.Count;

                // Data starts on row 2 and stops at the first row whose room type cell is empty.
                for (int r = 2; worksheet.Cells[r, 1].Value != null; r++)
                {
                    RatePricesReportRow row = new RatePricesReportRow();
                    // The cast only accepts text or empty cells; an empty cell gives null.
                    row.RoomTypeCode = (string)worksheet.Cells[r, 1].Value;
                    row.GuestClass = (string)worksheet.Cells[r, 2].Value;
                    // An empty guest-count cell converts to 0, which together with an empty guest
                    // class marks the room-amount row.
                    row.AdultCount = Convert.ToInt32(worksheet.Cells[r, 3].Value);
                    // Both arrays are allocated for every row, sized to the variant count, because
                    // later loops run to Prices.Length even on packages rows.
                    row.Prices = new decimal?[rateVariantsCount];
                    row.Packages = new string[rateVariantsCount];

                    for (int rateVariantColumnIndex = 0; rateVariantColumnIndex < rateVariantsCount; rateVariantColumnIndex++)
                    {
                        object val = worksheet.Cells[r, FirstRateVariantColumnIndex + rateVariantColumnIndex].Value;

                        // Empty cells leave the entry null: no price, or no package codes for that
                        // variant.
                        if (val != null && row.GuestClass == PackagesName)
                        {
                            row.Packages[rateVariantColumnIndex] = val.ToString();
                        }
                        else if (val != null)
                        {
                            // Non-numeric text in a price cell makes Convert.ToDecimal throw.
                            row.Prices[rateVariantColumnIndex] = Convert.ToDecimal(val);
                        }
                    }

                    Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Takes all rows of report and apply it to rate hierarchy. The method serves the purpose of creation rates from Excel file.
        /// </summary>
        /// <param name="rateViewModel">Rate, to which rows are applied.</param>
        /// <remarks>
        /// If rate variant is absent in the rate, it will be created. 
        /// </remarks>
        public void ApplyToRate(RateViewModel rateViewModel)
        {
            // This local is replaced whenever the service returns an updated rate, and UpdateModel
            // is called each time so lookups through AllRateVariants see the returned objects.
            Torvitro.HMS.Entities.Dictionaries.Rate rate = rateViewModel.Model;

            // A rate without a variant collection is left unchanged.
            if (rate.RateVariants == null)
            {
                return;
            }

            // Each variant is visited once per row, so this list makes sure its date range is
            // parsed only once per name.
            List<string> processedNames = new List<string>();

            foreach (RatePricesReportRow row in Rows)
            {
                for (int i = 0; i < row.Prices.Length; i++)
                {
                    // Variants are matched to sheet columns by name, so a header that names no
                    // existing variant leads to a new variant being created.
                    RateVariant rateVariant = rateViewModel.AllRateVariants.FirstOrDefault(a => a.Name == RateVariantNames[i])?.Model;

                    if (rateVariant == null)
                    {
                        // The newest variant by CreatedDate is taken as the one just added and
                        // given the header name, so later rows find it through the name lookup
                        // above.
                        rate = _administrationService.AddRateVariant(rate);
                        rateViewModel.UpdateModel(rate);

                        rateVariant = rateViewModel.AllRateVariants.OrderBy(rv => rv.Model.CreatedDate).LastOrDefault().Model;
                        rateVariant.Name = RateVariantNames[i];
                    }

                    // The part of the name before the first ';' is read as a date range.
                    string[] names = rateVariant.Name.Split(';');

                    if (names.Any() && !processedNames.Contains(rateVariant.Name))
                    {
                        string[] dateRanges = names[0].Split('-');

                        // Only a segment with exactly one hyphen and both halves in DateFormat
                        // sets DateRange; otherwise DateRange is left as it was, but the name
                        // still counts as processed.
                        if (dateRanges.Length == 2)
                        {
                            DateTime df;
                            DateTime dt;

                            if (DateTime.TryParseExact(dateRanges[0], DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out df)
                                && DateTime.TryParseExact(dateRanges[1], DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                            {
                                rateVariant.DateRange = new OpenDateRange(df, dt);
                            }
                        }

                        processedNames.Add(rateVariant.Name);
                    }

                    // The base variant comes from the navigation property, else from the base rate
                    // by BaseRateVariantId; it may stay null and is only needed for computed cells
                    // below.
                    RateVariant baseRateVariant = rateVariant.BaseRateVariant ?? rate.BaseRate?.RateVariants.FirstOrDefault(rv => rv.Id == rateVariant.BaseRateVariantId);

                    // The sheet holds room type codes, so each matrix row's RoomTypeId is turned
                    // into a code through the dictionary for the comparison.
                    RateVariantMatrixRow variantRow = rateVariant.MatrixRows.FirstOrDefault(a => _dictionaries.RoomType.Get(a.RoomTypeId).Code == row.RoomTypeCode);

                    if (variantRow == null)
                    {
                        throw new InvalidOperationException("Variant '" + rateVariant.Name + "': unable to find row for room of type '" + row.RoomTypeCode + "'");
                    }

                    // A row with an empty or null guest class and zero guests carries the room
                    // amount; a null price clears it.
                    if (string.IsNullOrEmpty(row.GuestClass) && row.AdultCount == 0)
                    {
                        variantRow.RoomAmount = row.Prices[i];
                    }
                    else
                    {
                        if (row.GuestClass == PackagesName)
                        {
                            if (variantRow.Packages == null)
                            {
                                variantRow.Packages = new List<RateVariantMatrixRowPackage>();
                            }

                            // Codes are split on commas without trimming, and an empty or null
                            // cell gives no codes at all.
                            var rowPackagesCodes = string.IsNullOrEmpty(row.Packages[i]) ? new string[] { } : row.Packages[i].Split(',').ToArray();

                            // Codes that match no active package are skipped.
                            var packagesInRow = rowPackagesCodes.Any()
                                ? _dictionaries.Package.GetAllActive()
                                    .Where(p => rowPackagesCodes.Contains(p.Code))
                                    .Select(p => new RateVariantMatrixRowPackage
                                    {
                                        PackageId = p.Id,
                                        RateVariantMatrixRowId = variantRow.Id
                                    })
                                    .ToList()
                                : new List<RateVariantMatrixRowPackage>();

                            // Packages that are on the matrix row but not in the sheet are marked
                            // deleted rather than removed from the list.
                            foreach (var p in variantRow.Packages)
                            {
                                if (!packagesInRow.Select(p1 => p1.PackageId).Contains(p.PackageId))
                                {
                                    p.MarkDeleted(true);
                                }
                            }

                            // Only packages whose id is not already on the matrix row are
                            // appended.
                            variantRow.Packages.AddRange(packagesInRow.Where(p => !variantRow.Packages.Select(p1 => p1.PackageId).Contains(p.PackageId)));

                            if (rate.ApplicablePackages == null)
                            {
                                rate.ApplicablePackages = new List<RateApplicablePackage>();
                            }

                            // This query is lazy and is re-evaluated for each package checked in
                            // the next statement.
                            var rateApplicablePackagesIds = rate.ApplicablePackages.Select(ap => ap.PackageId);

                            // Every package on the matrix row, including ones just marked deleted,
                            // is added to the rate's applicable packages if its id is not there
                            // yet; none are removed from that list.
                            var packagesToAddInApplicable = variantRow.Packages.Where(p => !rateApplicablePackagesIds.Contains(p.PackageId)).ToList();

                            rate.ApplicablePackages.AddRange(packagesToAddInApplicable.Select(p =>
                                new RateApplicablePackage
                                {
                                    PackageId = p.PackageId
                                }));
                        }
                        else
                        {
                            // Enum.Parse throws for text that is not a GuestClassType member name,
                            // including an empty guest class on a row whose guest count is not
                            // zero.
                            var gc = (GuestClassType)Enum.Parse(typeof(GuestClassType), row.GuestClass);

                            // Cells are matched on guest class and on the lower bound of the
                            // column's guest-count range.
                            var cell = variantRow.Cells.FirstOrDefault(a => a.RateVariantMatrixColumn.ApplicableGuestCountFrom == row.AdultCount
                                && a.RateVariantMatrixColumn.GuestClass == gc);

                            if (cell == null)
                            {
                                // The new column covers exactly this guest count, from and to
                                // being the same.
                                RateVariantColumnRequest request = new RateVariantColumnRequest
                                {
                                    RateVariant = rateVariant,
                                    GuestClassType = gc,
                                    ApplicableGuestCountFrom = row.AdultCount,
                                    ApplicableGuestCountTo = row.AdultCount
                                };

                                // After the rate is replaced, the variant, matrix row and cell are
                                // looked up again through the refreshed view model by variant name
                                // and room code.
                                rate = _administrationService.AddRateVariantMatrixColumn(new ServiceRequest<Torvitro.HMS.Entities.Dictionaries.Rate, RateVariantColumnRequest>(rate, request));
                                rateViewModel.UpdateModel(rate);

                                rateVariant = rateViewModel.AllRateVariants.FirstOrDefault(rv => rv.Name == rateVariant.Name).Model;

                                variantRow = rateVariant.MatrixRows.FirstOrDefault(a => _dictionaries.RoomType.Get(a.RoomTypeId).Code == row.RoomTypeCode);

                                cell = variantRow.Cells.FirstOrDefault(a => a.RateVariantMatrixColumn.ApplicableGuestCountFrom == row.AdultCount
                                    && a.RateVariantMatrixColumn.GuestClass == gc);
                            }

                            // If no cell is found even after adding the column, the price for this
                            // variant is skipped.
                            if (cell != null)
                            {
                                cell.CellValue = row.Prices[i];

                                // A computed cell also stores its price as a percentage of the
                                // matching cell in the base variant.
                                if (cell.IsComputed)
                                {
                                    if (baseRateVariant == null)
                                    {
                                        throw new InvalidOperationException("Unable to find base variant for rate '" + rate.Name + "' variant '" + rateVariant.Name + "'");
                                    }

                                    // Here the room type is matched through the row's RoomType
                                    // property instead of the dictionary.
                                    RateVariantMatrixRow baseVariantRow = baseRateVariant.MatrixRows.FirstOrDefault(a => a.RoomType.Code == row.RoomTypeCode);

                                    if (baseVariantRow == null)
                                    {
                                        throw new InvalidOperationException("Variant '" + baseRateVariant.Name + "': unable to find row for room of type '" + row.RoomTypeCode + "'");
                                    }

                                    var baseCell = baseVariantRow.Cells.FirstOrDefault(a => a.RateVariantMatrixColumn.ApplicableGuestCountFrom == row.AdultCount
                                            && a.RateVariantMatrixColumn.GuestClass == gc);

                                    // Example: a price of 90 against a base price of 120 gives 100
                                    // × 90 / 120 = 75.00 percent; a missing, null or zero base
                                    // price leaves the discount as it was.
                                    if (cell.CellValue != null && baseCell != null && baseCell.CellValue != 0 && baseCell.CellValue != null)
                                    {
                                        cell.BaseDiscountUnits = DiscountUnit.Percent;

                                        cell.BaseDiscountAmount = Math.Round(100 * cell.CellValue.Value / baseCell.CellValue.Value, 2);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A final update makes the view model reflect the changes written straight into the
            // model objects above.
            rateViewModel.UpdateModel(rate);
        }

        #endregion

        #region Create report from rate model
        /// <summary>
        /// Represenst rates report used for creating report from Rate viewModel.
        /// </summary>
        /// <param name="dictionaries">Instance of <see cref="DictionaryRegistry"/> object.</param>
        /// <param name="rate">View model of <see cref="Torvitro.HMS.Entities.Dictionaries.Rate"/> object.</param>
        public RatePricesReport(DictionaryRegistry dictionaries, RateViewModel rate)
        {
            // No administration service is set here.
            _dictionaries = dictionaries;
            BuildReport(rate);
        }

        /// <summary>
        /// Traverses the RateVariant viewModel hierarchy sequentially.
        /// </summary>
        private IEnumerable<RateVariantViewModel> EnumerateVariants(IEnumerable<RateVariantViewModel> variants)
        {
            // Yields each top-level variant followed by its direct children; deeper descendants
            // are not visited.
            foreach (RateVariantViewModel rv in variants)
            {
                yield return rv;

                foreach (var c in rv.ChildrenVariants)
                {
                    yield return c;
                }
            }
        }

        private void BuildReport(RateViewModel rate)
        {
            // The arrays are sized by the number of top-level model variants, while variantIndex
            // advances for every enumerated variant, children included.
            int rateVariantsCount = rate.Model.RateVariants.Count;
            int variantIndex = 0;

            foreach (RateVariantViewModel rateVariant in EnumerateVariants(rate.RateVariants))
            {
                // Names are added in the same order as variantIndex advances, keeping columns and
                // array entries aligned.
                RateVariantNames.Add(rateVariant.Name);

                foreach (RateApplicableRoomTypeViewModel roomType in rate.ApplicableRoomTypes)
                {
                    // One room-amount row per room type is created on the first variant and reused
                    // for the rest.
                    RatePricesReportRow row = Rows.FirstOrDefault(a => a.RoomTypeCode == roomType.RoomType.Code
                        && a.GuestClass == string.Empty && a.AdultCount == 0);

                    if (row == null)
                    {
                        row = new RatePricesReportRow
                        {
                            RoomTypeCode = roomType.RoomType.Code,
                            AdultCount = 0,
                            GuestClass = string.Empty,
                            Prices = new decimal?[rateVariantsCount]
                        };

                        Rows.Add(row);
                    }

                    // The packages row gets a Prices array as well, because save and apply loop
                    // over Prices.Length.
                    RatePricesReportRow packagesRow = Rows.FirstOrDefault(a => a.RoomTypeCode == roomType.RoomType.Code
                        && a.GuestClass == PackagesName && a.AdultCount == 0);

                    if (packagesRow == null)
                    {
                        packagesRow = new RatePricesReportRow
                        {
                            RoomTypeCode = roomType.RoomType.Code,
                            AdultCount = 0,
                            GuestClass = PackagesName,
                            Prices = new decimal?[rateVariantsCount],
                            Packages = new string[rateVariantsCount]
                        };

                        Rows.Add(packagesRow);
                    }

                    // Single throws if the variant has no matrix row, or more than one, for this
                    // room type.
                    var variantRow = rateVariant.MatrixRows.Single(a => a.RoomTypeId == roomType.RoomType.Id);

                    // A null package list becomes an empty string; codes are joined with commas,
                    // which is the form ApplyToRate splits.
                    packagesRow.Packages[variantIndex] = string.Join(",", variantRow.Packages?.Cast<PackageViewModel>().Select(p => p.Code) ?? new List<string>());

                    row.Prices[variantIndex] = rateVariant.MatrixRows.Single(a => a.RoomTypeId == roomType.RoomType.Id).RoomAmount;

                    foreach (RateVariantMatrixColumnViewModel column in rateVariant.MatrixColumns)
                    {
                        // A row is made for a column only if at least one top-level variant has a
                        // non-null cell for this room type at the column's guest class and count,
                        // so columns with no price anywhere are left out, and variants without a
                        // value get null in that row.
                        if (rate.RateVariants.Any(a =>
                        {
                            RateVariantMatrixCellViewModel cell = a.MatrixRows.Single(b => b.RoomTypeId == roomType.RoomType.Id).GetCellAt(column.GuestClass, column.ApplicableGuestCountFrom);

                            return cell == null ? false : (cell.CellValue == null ? false : true);
                        }))

                        {
                            RatePricesReportRow columnRow = Rows.FirstOrDefault(a => a.RoomTypeCode == roomType.RoomType.Code
                                && a.GuestClass == column.GuestClass.ToString()
                                && a.AdultCount == column.ApplicableGuestCountFrom);

                            if (columnRow == null)
                            {
                                // The 1 set here is overwritten by the column's guest count just
                                // below.
                                columnRow = new RatePricesReportRow
                                {
                                    RoomTypeCode = roomType.RoomType.Code,
                                    AdultCount = 1,
                                    GuestClass = column.GuestClass.ToString(),
                                    Prices = new decimal?[rateVariantsCount]
                                };

                                Rows.Add(columnRow);
                            }

                            columnRow.AdultCount = column.ApplicableGuestCountFrom;

                            // Single throws if the matrix row has no cell for this column.
                            columnRow.Prices[variantIndex] = rateVariant.MatrixRows.Single(a => a.RoomTypeId == roomType.RoomType.Id)
                                .Cells.Single(a => a.Column == column)
                                .CellValue;
                        }
                    }
                }

                // Advances once per enumerated variant, whether or not it produced any rows.
                variantIndex++;
            }
        }
        #endregion

        /// <summary>
        /// Saves current report to Excel file in tabular format.
        /// </summary>
        /// <param name="filename">Excel file name.</param>
        public void SaveToExcel(string filename)
        {
            FileInfo newFile = new FileInfo(filename);

            // An existing file is deleted and a fresh FileInfo is created, so ExcelPackage starts
            // a new workbook instead of opening the old contents.
            if (newFile.Exists)
            {
                newFile.Delete();
                newFile = new FileInfo(filename);
            }

            using (ExcelPackage package = new ExcelPackage(newFile))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets.Add("Report");

                int colIndex = 0;

                // Three fixed header labels go through Loc(), then the variant names start in
                // column 4, the column BuildReportFromExcel begins reading variants from.
                worksheet.Cells[1, ++colIndex].Value = "Room type".Loc();
                worksheet.Cells[1, ++colIndex].Value = "КлассГостя".Loc();
                worksheet.Cells[1, ++colIndex].Value = "GuestsCount".Loc();

                foreach (string variantName in RateVariantNames)
                {
                    worksheet.Cells[1, ++colIndex].Value = variantName;
                }

                // Data rows start on row 2, matching where BuildReportFromExcel starts reading.
                int rowIndex = 2;

                foreach (RatePricesReportRow row in Rows)
                {
                    colIndex = 0;

                    // A row with an empty room type code would end reading at that row when the
                    // file is loaded back.
                    worksheet.Cells[rowIndex, ++colIndex].Value = row.RoomTypeCode;
                    worksheet.Cells[rowIndex, ++colIndex].Value = row.GuestClass;
                    worksheet.Cells[rowIndex, ++colIndex].Value = row.AdultCount;

                    // Packages rows write their code strings and all other rows write prices; a
                    // null price leaves the cell empty.
                    for (int variantIndex = 0; variantIndex < row.Prices.Length; variantIndex++)
                    {
                        if (row.GuestClass == PackagesName)
                        {
                            worksheet.Cells[rowIndex, ++colIndex].Value = row.Packages[variantIndex];
                        }
                        else
                        {
                            worksheet.Cells[rowIndex, ++colIndex].Value = row.Prices[variantIndex];
                        }
                    }

                    rowIndex++;
                }

                package.Save();
            }
        }
    }
}
