/*
 * Writes a group booking's reservations to a new Excel workbook at a given path: one sheet with a
 * title row, a caption row, then one block of rows per reservation. The constructor deletes any
 * existing file, so the package always starts from scratch. Process picks the sheet, lets
 * InitHeader report the last header row, and then places each reservation below the previous one.
 * InitRow returns how many rows its block used, which becomes the next start row. The column order
 * in InitHeader and InitRow must stay in step, because widths and captions are set by fixed column
 * numbers.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.BookingModule.Groups.Booking;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Microsoft.Practices.ObjectBuilder2;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.ExportImport
{
    public class ExportBooking
    {
        private readonly GroupBookingViewModel _groupBooking;
        private readonly FileInfo _mainFile;

        /// <summary>
        /// Old FileInfo instances cache their Exists state, so a fresh one is built after Delete to
        /// describe the now-missing file.
        /// </summary>
        public ExportBooking(string path, GroupBookingViewModel groupBooking)
        {
            _groupBooking = groupBooking;
            _mainFile = new FileInfo(path);
            if (_mainFile.Exists)
            {
                _mainFile.Delete();
                _mainFile = new FileInfo(path);
            }
        }

        /// <summary>
        /// Example: with the header ending on row 2, a reservation with three guests fills rows 3–5
        /// and the next one starts at row 6. An empty list saves a file that holds only the header.
        /// </summary>
        public void Process(List<ReservationDto> arr)
        {
            using (var excelPackage = new ExcelPackage(_mainFile))
            {
                ExcelWorksheet workSheet = GetActivityWorkSheet(excelPackage);

                // Data starts on the row after the last header row that InitHeader returns.
                int i = 0 + (InitHeader(workSheet) + 1);

                for (var index = 0; index < arr.Count; index++)
                {
                    i += InitRow(arr[index], workSheet, i, index);
                }

                excelPackage.Save();
            }
        }

        /// <summary>
        /// Overrides must return the last row they used, because Process starts data on the row
        /// after it.
        /// </summary>
        protected virtual int InitHeader(ExcelWorksheet worksheet)
        {
            worksheet.Cells[1, 1].Value =
                "Group booking #{0} '{1}' (dates: {2} - {3})".LocFormat(_groupBooking.GenericNo,
                    _groupBooking.Name, _groupBooking.Quota.DateRange.DateTimeFrom,
                    _groupBooking.Quota.DateRange.DateTimeTo);
            // Captions are placed by incrementing colIdx, but widths use literal column numbers,
            // so a caption added in the middle shifts captions but not widths.
            int colIdx = 0;
            worksheet.Cells[2, ++colIdx].Value = "Booking #".Loc(); worksheet.Column(1).Width = 10;
            worksheet.Cells[2, ++colIdx].Value = "Room".Loc(); worksheet.Column(2).Width = 10;
            worksheet.Cells[2, ++colIdx].Value = "Guest Names".Loc(); worksheet.Column(3).Width = 40;

            worksheet.Cells[2, ++colIdx].Value = "Arrival".Loc(); worksheet.Column(4).Width = 15;
            worksheet.Cells[2, ++colIdx].Value = "Departure".Loc(); worksheet.Column(5).Width = 15;
            worksheet.Cells[2, ++colIdx].Value = "Rate".Loc(); worksheet.Column(6).Width = 10;
            worksheet.Cells[2, ++colIdx].Value = "Amount".Loc(); worksheet.Column(7).Width = 10;
            worksheet.Cells[2, ++colIdx].Value = "Gender".Loc(); worksheet.Column(8).Width = 10;
            worksheet.Cells[2, ++colIdx].Value = "BirthDate".Loc(); worksheet.Column(9).Width = 15;
            worksheet.Cells[2, ++colIdx].Value = "Document type".Loc(); worksheet.Column(10).Width = 40;
            worksheet.Cells[2, ++colIdx].Value = "Series".Loc(); worksheet.Column(11).Width = 10;
            worksheet.Cells[2, ++colIdx].Value = "NumberStr".Loc(); worksheet.Column(12).Width = 10;
            worksheet.Cells[2, ++colIdx].Value = "Authority organ".Loc(); worksheet.Column(13).Width = 15;
            worksheet.Cells[2, ++colIdx].Value = "Issue date".Loc(); worksheet.Column(14).Width = 15;
            worksheet.Cells[2, ++colIdx].Value = "Address".Loc(); worksheet.Column(15).Width = 40;

            // The title spans only columns 1–7, while the caption row has 15 columns.
            worksheet.Cells[1, 1, 1, 7].Merge = true;
            worksheet.Cells[1, 1].Style.Font.Size = 14;
            worksheet.Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
            worksheet.Row(1).Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(204, 180, 147));
            worksheet.Row(1).Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            worksheet.Row(1).Height = 20;

            worksheet.Row(2).Style.Fill.PatternType = ExcelFillStyle.Solid;
            worksheet.Row(2).Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(236, 212, 179));

            // The number of the last header row (the caption row).
            return 2;
        }

        /// <summary>
        /// The file was deleted in the constructor, so normally no sheet exists and one is added.
        /// Otherwise the first sheet is reused and renamed.
        /// </summary>
        private ExcelWorksheet GetActivityWorkSheet(ExcelPackage excelPackage)
        {
            if (!excelPackage.Workbook.Worksheets.Any())
            {
                return excelPackage.Workbook.Worksheets.Add("Group #" + _groupBooking.GenericNo);
            }

            var worksheet = excelPackage.Workbook.Worksheets.FirstOrDefault();
            worksheet.Name = "Group #" + _groupBooking.GenericNo;

            return worksheet;
        }

        /// <summary>
        /// Returns the block height: the guest count, or 1 when there are no guests, so each
        /// reservation takes at least one row.
        /// </summary>
        protected int InitRow(ReservationDto obj, ExcelWorksheet worksheet, int indexRow, int indexOfArray)
        {
            int colIdx = 0;
            int emptyRows = obj.Guests.Count > 0 ? obj.Guests.Count : 1;

            InternalInitRow(worksheet, indexRow, ++colIdx, emptyRows, obj.GenericNo);
            InternalInitRow(worksheet, indexRow, ++colIdx, emptyRows, obj.RoomTypeCode);

            // The guest-name column is not merged. Each guest gets its own row inside the block.
            int q = ++colIdx;

            for (int i = 0; i < obj.Guests.Count; i++)
            {
                // Striping uses the reservation's index, so every other reservation is shaded.
                // Only guest rows are filled, so a reservation with no guests stays unshaded.
                if (indexOfArray % 2 == 0)
                {
                    worksheet.Row(indexRow + i).Style.Fill.PatternType = ExcelFillStyle.Solid;
                    worksheet.Row(indexRow + i).Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(240, 242, 245));
                }

                worksheet.Cells[indexRow + i, q].Value = obj.Guests[i].GetFullName();
            }

            InternalInitRow(worksheet, indexRow, ++colIdx, emptyRows, obj.ArrivalDate).Style.Numberformat.Format = "dd.MM.yyyy";
            InternalInitRow(worksheet, indexRow, ++colIdx, emptyRows, obj.DepartureDate).Style.Numberformat.Format = "dd.MM.yyyy";
            InternalInitRow(worksheet, indexRow, ++colIdx, emptyRows, obj.RateCode);
            InternalInitRow(worksheet, indexRow, ++colIdx, emptyRows, obj.LocalCurrencyStayAmount);
            // Maps the codes "F" and "M" to one-letter labels. Any other value leaves the cell
            // empty.
            InternalInitRow(worksheet, indexRow, ++colIdx, emptyRows, obj.MainGuestGender == "F" ? "Ж" : (obj.MainGuestGender == "M" ? "М" : null));
            InternalInitRow(worksheet, indexRow, ++colIdx, emptyRows, obj.BirthDate).Style.Numberformat.Format = "dd.MM.yyyy";
            // The document type name is looked up in the dictionary only when a type id is
            // present.
            InternalInitRow(worksheet, indexRow, ++colIdx, emptyRows, obj.MainGuestDocumentData?.DocumentTypeId!=null ? _groupBooking.Dictionaries.DocumentType.Get(obj.MainGuestDocumentData?.DocumentTypeId).Name : null);
            InternalInitRow(worksheet, indexRow, ++colIdx, emptyRows, obj.MainGuestDocumentData?.DocumentSeries);
            InternalInitRow(worksheet, indexRow, ++colIdx, emptyRows, obj.MainGuestDocumentData?.DocumentNumber);
            InternalInitRow(worksheet, indexRow, ++colIdx, emptyRows, obj.MainGuestDocumentData?.AuthorityOrganCode);
            InternalInitRow(worksheet, indexRow, ++colIdx, emptyRows, obj.MainGuestDocumentData?.IssueDate).Style.Numberformat.Format = "dd.MM.yyyy";
            // The address comes from the guest whose id equals MainGuestId. If no guest matches,
            // the cell is empty.
            InternalInitRow(worksheet, indexRow, ++colIdx, emptyRows, obj.Guests.FirstOrDefault(g => g.Id == obj.MainGuestId)?.GetFullAddress());

            return emptyRows;
        }

        /// <summary>
        /// Writes the value into the top cell and, for multi-row blocks, merges the column down.
        /// For example, indexRow 6 with mergeCells 3 merges rows 6–8. It returns only the top cell,
        /// so callers can apply a number format to it.
        /// </summary>
        private ExcelRange InternalInitRow(ExcelWorksheet worksheet, int indexRow, int colIdx, int mergeCells, object val)
        {
            worksheet.Cells[indexRow, colIdx].Value = val;
            if (mergeCells > 1)
            {
                worksheet.Cells[indexRow, colIdx, indexRow + mergeCells - 1, colIdx].Merge = true;
            }

            var cell = worksheet.Cells[indexRow, colIdx];
            cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

            return cell;
        }
    }
}
