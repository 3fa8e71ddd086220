using System;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.ExportImport
{
    /// <summary>
    /// One reservation read from an import workbook: its number, the names of its guests and the
    /// main guest's data.
    /// </summary>
    public class BookingImportRow
    {
        public string GenericNo { get; set; }

        public List<string> GuestNames { get; } = new List<string>();

        public string Gender { get; set; }

        public DateTime? BirthDate { get; set; }

        public string DocumentTypeName { get; set; }

        public string DocumentSeries { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentAuthorityOrgan { get; set; }

        public DateTime? DocumentIssueDate { get; set; }

        public string Address { get; set; }
    }
}
