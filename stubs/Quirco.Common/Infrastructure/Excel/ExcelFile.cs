// Stand-in for the Quirco infrastructure library: a one-sheet Excel file whose rows are objects
// of TRow; the columns are the TRow properties marked with [ExcelColumnInfo], found by header.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using OfficeOpenXml;

namespace Quirco.Common.Infrastructure.Excel
{
    public abstract class ExcelFile<TRow> where TRow : new()
    {
        public List<TRow> Rows { get; set; }

        private static List<Tuple<string, PropertyInfo>> Columns()
        {
            return typeof(TRow).GetProperties()
                .Select(p => Tuple.Create(p.GetCustomAttribute<ExcelColumnInfoAttribute>()?.Header, p))
                .Where(c => c.Item1 != null)
                .ToList();
        }

        public void Save(string fileName)
        {
            var columns = Columns();
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add(typeof(TRow).Name);
                for (var c = 0; c < columns.Count; c++)
                    sheet.Cells[1, c + 1].Value = columns[c].Item1;
                var r = 2;
                foreach (var row in Rows ?? new List<TRow>())
                {
                    for (var c = 0; c < columns.Count; c++)
                        sheet.Cells[r, c + 1].Value = columns[c].Item2.GetValue(row);
                    r++;
                }
                package.SaveAs(new FileInfo(fileName));
            }
        }

        public void Load(string fileName)
        {
            var columns = Columns();
            Rows = new List<TRow>();
            using (var package = new ExcelPackage(new FileInfo(fileName)))
            {
                var sheet = package.Workbook.Worksheets.FirstOrDefault();
                if (sheet?.Dimension == null)
                    return;
                var lastColumn = sheet.Dimension.End.Column;
                var byColumn = new Dictionary<int, PropertyInfo>();
                for (var c = 1; c <= lastColumn; c++)
                {
                    var header = sheet.Cells[1, c].Text;
                    var column = columns.FirstOrDefault(x => string.Equals(x.Item1, header, StringComparison.OrdinalIgnoreCase));
                    if (column != null)
                        byColumn[c] = column.Item2;
                }
                for (var r = 2; r <= sheet.Dimension.End.Row; r++)
                {
                    if (byColumn.Keys.All(c => string.IsNullOrEmpty(sheet.Cells[r, c].Text)))
                        continue;
                    var row = new TRow();
                    foreach (var cell in byColumn)
                        cell.Value.SetValue(row, ConvertValue(sheet.Cells[r, cell.Key].Value, cell.Value.PropertyType));
                    Rows.Add(row);
                }
            }
        }

        private static object ConvertValue(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || (value is string s && s.Length == 0 && target != typeof(string)))
                return target.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(target) : null;
            if (target == typeof(string))
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (target == typeof(bool) && value is string text)
                return bool.Parse(text);
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
