using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OfficeOpenXml;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.ExportImport
{
    /// <summary>
    /// Reads back a workbook laid out as ExportBooking writes it: from the third row on, a block of
    /// rows per reservation, with the booking number and the main guest's data in the block's
    /// first row and one guest name a row.
    /// </summary>
    public class BookingImportExcelFile
    {
        public List<BookingImportRow> Rows { get; } = new List<BookingImportRow>();

        public void Load(string fileName)
        {
            using (var excelPackage = new ExcelPackage(new FileInfo(fileName)))
            {
                var worksheet = excelPackage.Workbook.Worksheets.FirstOrDefault();
                if (worksheet?.Dimension == null)
                    return;

                BookingImportRow row = null;
                for (var indexRow = 3; indexRow <= worksheet.Dimension.End.Row; indexRow++)
                {
                    // A booking number starts the next reservation; the merged cells below it are
                    // empty.
                    var genericNo = GetText(worksheet, indexRow, 1);
                    if (!string.IsNullOrEmpty(genericNo))
                    {
                        row = new BookingImportRow
                        {
                            GenericNo = genericNo,
                            Gender = GetText(worksheet, indexRow, 8),
                            BirthDate = GetDate(worksheet, indexRow, 9),
                            DocumentTypeName = GetText(worksheet, indexRow, 10),
                            DocumentSeries = GetText(worksheet, indexRow, 11),
                            DocumentNumber = GetText(worksheet, indexRow, 12),
                            DocumentAuthorityOrgan = GetText(worksheet, indexRow, 13),
                            DocumentIssueDate = GetDate(worksheet, indexRow, 14),
                            Address = GetText(worksheet, indexRow, 15)
                        };
                        Rows.Add(row);
                    }

                    var guestName = GetText(worksheet, indexRow, 3);
                    if (row != null && !string.IsNullOrEmpty(guestName))
                        row.GuestNames.Add(guestName);
                }
            }
        }

        private static string GetText(ExcelWorksheet worksheet, int indexRow, int colIdx)
        {
            return worksheet.Cells[indexRow, colIdx].Value?.ToString().Trim();
        }

        /// <summary>
        /// A date cell holds a date or the number Excel keeps dates as; typed text is parsed too.
        /// </summary>
        private static DateTime? GetDate(ExcelWorksheet worksheet, int indexRow, int colIdx)
        {
            var value = worksheet.Cells[indexRow, colIdx].Value;
            if (value is DateTime date)
                return date;
            if (value is double number)
                return DateTime.FromOADate(number);
            return DateTime.TryParse(value?.ToString(), out date) ? date : (DateTime?)null;
        }
    }
}
