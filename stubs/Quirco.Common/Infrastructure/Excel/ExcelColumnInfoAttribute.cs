// Stand-in for the Quirco infrastructure library: marks a property of an Excel row class as a
// sheet column with the given header.
using System;

namespace Quirco.Common.Infrastructure.Excel
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ExcelColumnInfoAttribute : Attribute
    {
        public ExcelColumnInfoAttribute(string header)
        {
            Header = header;
        }

        public string Header { get; }
    }
}
