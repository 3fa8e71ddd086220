/*
 * Moves a rate's package-item prices between the rate entity and an Excel worksheet. One
 * constructor reads rows and variant headers from a workbook. The other builds them from the
 * rate's applicable packages and its variants' prices; both fill the shared Rows and
 * RateVariantNames lists. SaveToExcel writes those lists in the layout the reader expects: five
 * fixed columns, then one column per variant headed "ID:{id} {name}". ApplyToRate writes the rows
 * back into a rate, finding each variant by that same header text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using OfficeOpenXml;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate
{
    public class RatePackagePriceInfoReportRow
    {
        public string PackageCode { get; set; }
        public string ServiceCode { get; set; }
        public decimal DefaultPrice { get; set; }
        public string CurrencyCode { get; set; }
        /// <summary>
        /// Indexed like RateVariantNames; null means the variant has no price for this item.
        /// </summary>
        public decimal?[] RateVariantPrices { get; set; }
        public int DayNo { get; set; }
    }

    public class RatePackagePriceInfoReport
    {
        /// <summary>
        /// Columns 1 to 5 hold package, day, service, standard price and currency, so variant
        /// prices start at column 6 in both reading and writing.
        /// </summary>
        private const int FirstRateVariantColumnIndex = 6;
        private List<RatePackagePriceInfoReportRow> _rows;
        private readonly DictionaryRegistry _dictionaries;
        private List<string> _rateVariantNames;

        /// <summary>
        /// Created on first access, so both builders and SaveToExcel can add to or read it without
        /// a null check.
        /// </summary>
        public List<RatePackagePriceInfoReportRow> Rows
        {
            get
            {
                if (_rows == null)
                {
                    _rows = new List<RatePackagePriceInfoReportRow>();
                }
                return _rows;
            }
        }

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

        public DictionaryRegistry Dictionaries
        {
            get { return _dictionaries; }
        }

        public RatePackagePriceInfoReport(DictionaryRegistry dictionaries, string excelFileName)
        {
            _dictionaries = dictionaries;
            BuildReportFromExcel(excelFileName);
        }

        private void BuildReportFromExcel(string excelFileName)
        {
            using (ExcelPackage package = new ExcelPackage(new FileInfo(excelFileName)))
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets[1];

                int i = FirstRateVariantColumnIndex;
                // Header row 1 is scanned rightwards until the first empty cell. Example: names in
                // columns 6, 7 and 8 with column 9 empty stop i at 9, giving 3 variants.
                while (sheet.Cells[1, i].Value != null)
                {
                    RateVariantNames.Add(sheet.Cells[1, i].Value.ToString());
                    i++;
                }
                int rateVariantsCount = i - FirstRateVariantColumnIndex;

                // Data rows start at row 2 and end at the first row with an empty package cell.
                // Code cells must hold text, as the direct string casts throw for other value
                // types.
                for (int j = 2; sheet.Cells[j, 1].Value != null; j++)
                {
                    RatePackagePriceInfoReportRow row = new RatePackagePriceInfoReportRow();
                    row.PackageCode = (string)sheet.Cells[j, 1].Value;
                    row.DayNo = Convert.ToInt32(sheet.Cells[j, 2].Value);
                    row.ServiceCode = (string)sheet.Cells[j, 3].Value;
                    row.DefaultPrice = Convert.ToDecimal(sheet.Cells[j, 4].Value);
                    row.CurrencyCode = (string)sheet.Cells[j, 5].Value;
                    row.RateVariantPrices = new decimal?[rateVariantsCount];
                    for (int k = 0; k < rateVariantsCount; k++)
                    {
                        object o = sheet.Cells[j, FirstRateVariantColumnIndex + k].Value;
                        // An empty cell stays null, meaning no price for that variant.
                        if (o != null)
                        {
                            row.RateVariantPrices[k] = Convert.ToDecimal(o);
                        }
                    }
                    Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Does nothing when the rate has no variant list.
        /// </summary>
        public void ApplyToRate(Entities.Dictionaries.Rate rate)
        {
            if (rate.RateVariants == null)
            {
                return;
            }
            // Every row's codes and variants are matched before anything is marked, so a bad row
            // fails the apply with the rate's prices untouched.
            Rows.ForEach(row =>
            {
                Dictionaries.Currency.Single(a => a.Code == row.CurrencyCode);
                Dictionaries.Package.Single(a => a.Code == row.PackageCode).PackageItems.Single(a => a.DayNo == row.DayNo && a.ServiceItem.Code == row.ServiceCode);
                for (int i = 0; i < row.RateVariantPrices.Length; i++)
                    if (row.RateVariantPrices[i] != null)
                        rate.RateVariants.Single(a => string.Format("ID:{0} {1}", a.Id, a.Name) == RateVariantNames[i]);
            });
            // Every existing price is marked deleted first; the loop below revives or creates only
            // those the sheet lists, so prices missing from the sheet stay deleted. Example: a
            // variant priced for items 10 and 11 and a sheet listing only item 10 ends with item
            // 11 still marked deleted.
            for (int i = 0; i < rate.RateVariants.Count; i++)
            {
                if (rate.RateVariants[i].PackageItemPrices != null)
                {
                    rate.RateVariants[i].PackageItemPrices.ForEach(a => a.IsDeleted = true);
                }
            }

            foreach (RatePackagePriceInfoReportRow row in Rows)
            {
                // Single throws when a code in the sheet matches no package, currency or item, or
                // matches more than one; the check above has already thrown for such a row.
                PackageViewModel package = Dictionaries.Package.Single(a => a.Code == row.PackageCode);
                CurrencyViewModel currency = Dictionaries.Currency.Single(a => a.Code == row.CurrencyCode);
                PackageItemViewModel packageItem = package.PackageItems.Single(a => a.DayNo == row.DayNo && a.ServiceItem.Code == row.ServiceCode);

                for (int i = 0; i < row.RateVariantPrices.Length; i++)
                {
                    if (row.RateVariantPrices[i] != null)
                    {
                        // The variant is found by its "ID:{id} {name}" header, so a variant whose
                        // name differs from its column header matches nothing.
                        RateVariant variant = rate.RateVariants.Single(a => string.Format("ID:{0} {1}", a.Id, a.Name) == RateVariantNames[i]);
                        if (variant.PackageItemPrices == null)
                        {
                            variant.PackageItemPrices = new List<RateVariantPackageItemPrice>();
                        }
                        // An existing price for the item is reused and undeleted rather than
                        // duplicated; if two rows name the same item, the later row's price wins.
                        var item = variant.PackageItemPrices.FirstOrDefault(a => a.PackageItemId == packageItem.Id);

                        if (item == null)
                        {
                            item = new RateVariantPackageItemPrice();
                            item.RateVariant = variant;
                            variant.PackageItemPrices.Add(item);
                            item.PackageItemId = packageItem.Id;
                        }
                        else
                        {
                            item.IsDeleted = false;
                        }

                        item.Price = row.RateVariantPrices[i].Value;
                    }
                }
            }
        }

        public RatePackagePriceInfoReport(DictionaryRegistry dictionaries, Entities.Dictionaries.Rate rate)
        {
            _dictionaries = dictionaries;
            BuildReport(rate);
        }

        private void BuildReport(Entities.Dictionaries.Rate rate)
        {
            // With no variant list, rows get empty price arrays and no variant headers are added.
            int rateVariantsCount = rate.RateVariants == null ? 0 : rate.RateVariants.Count;

            Dictionary<long, RatePackagePriceInfoReportRow> dictionary = new Dictionary<long, RatePackagePriceInfoReportRow>();

            foreach (var item in rate.ApplicablePackages)
            {
                PackageViewModel package = Dictionaries.Package.Get(item.PackageId);

                foreach (PackageItemViewModel packageItem in package.PackageItems)
                {
                    RatePackagePriceInfoReportRow row = new RatePackagePriceInfoReportRow
                    {
                        PackageCode = package.Code,
                        DayNo = packageItem.DayNo,
                        ServiceCode = packageItem.ServiceItem.Code,
                        CurrencyCode = packageItem.ServiceItemVariant.Price.Currency.Code,
                        DefaultPrice = packageItem.ServiceItemVariant.Price.Amount,
                        RateVariantPrices = new decimal?[rateVariantsCount]
                    };
                    Rows.Add(row);
                    // Keyed by package item id so variant prices can be placed on their rows; Add
                    // throws if the same item id appears twice, for example when a package is
                    // listed twice among the applicable packages.
                    dictionary.Add(packageItem.Id, row);
                }

            }

            if (rate.RateVariants != null)
            {
                for (int i = 0; i < rate.RateVariants.Count; i++)
                {
                    RateVariant rateVariant = rate.RateVariants[i];
                    RateVariantNames.Add(string.Format("ID:{0} {1}", rateVariant.Id, rateVariant.Name));
                    if (rateVariant.PackageItemPrices != null)
                    {
                        foreach (RateVariantPackageItemPrice packageItemPrice in rateVariant.PackageItemPrices)
                        {
                            RatePackagePriceInfoReportRow row;
                            // Prices for items outside the applicable packages have no row and are
                            // skipped; rows a variant does not price stay null.
                            if (dictionary.TryGetValue(packageItemPrice.PackageItemId, out row))
                            {
                                row.RateVariantPrices[i] = packageItemPrice.Price;
                            }
                        }
                    }
                }
            }
        }

        public void SaveToExcel(string filename)
        {
            FileInfo newFile = new FileInfo(filename);
            // An existing file is deleted so the package starts from an empty workbook instead of
            // loading the old one.
            if (newFile.Exists)
            {
                newFile.Delete();
                newFile = new FileInfo(filename);
            }
            using (ExcelPackage package = new ExcelPackage(newFile))
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets.Add("Report");

                int col = 0;
                sheet.Cells[1, ++col].Value = "Package".Loc();
                sheet.Cells[1, ++col].Value = "Day #".Loc();
                sheet.Cells[1, ++col].Value = "Service item".Loc();
                sheet.Cells[1, ++col].Value = "Standart price".Loc();
                sheet.Cells[1, ++col].Value = "Currency".Loc();
                // Headers and each row's prices come from the same builder, so their column counts
                // line up; null prices become empty cells, which the reader turns back into nulls.
                foreach (string rateVariantName in RateVariantNames)
                {
                    sheet.Cells[1, ++col].Value = rateVariantName;
                }


                int row = 2;

                foreach (RatePackagePriceInfoReportRow reportRow in Rows)
                {
                    col = 0;
                    sheet.Cells[row, ++col].Value = reportRow.PackageCode;
                    sheet.Cells[row, ++col].Value = reportRow.DayNo;
                    sheet.Cells[row, ++col].Value = reportRow.ServiceCode;
                    sheet.Cells[row, ++col].Value = reportRow.DefaultPrice;
                    sheet.Cells[row, ++col].Value = reportRow.CurrencyCode;
                    foreach (decimal? rateVariantPrice in reportRow.RateVariantPrices)
                    {
                        sheet.Cells[row, ++col].Value = rateVariantPrice;
                    }

                    row++;
                }

                // Save this data as a file
                package.Save();
            }
        }
    }
}
