// Stand-in for the Quirco infrastructure library: an Excel sheet that cannot be applied.
using System;

namespace Quirco.Common.Infrastructure.Excel
{
    public class ExcelImportException : Exception
    {
        public ExcelImportException(string title, string message)
            : base(message)
        {
            Title = title;
        }

        public string Title { get; }
    }
}
