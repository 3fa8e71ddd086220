/*
 * Extends the base repository's table of named values that report filters can refer to. It adds
 * dates computed from the current property's business date, along with the property code and folio
 * pocket codes. Each read of KnownValues recomputes these entries from the client context, so they
 * follow the property date at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Quirco.Common.Reporting.Wpf.Filters;

namespace Torvitro.HMS.Desktop.Infrastructure
{
    public class TorvitroFilterRepository : FilterRepository<IClientContext>
    {
        private readonly IClientContext _clientContext;

        public TorvitroFilterRepository(IClientContext clientContext)
            :base(clientContext)
        {
            _clientContext = clientContext;
        }

        protected override Dictionary<string, object> KnownValues
        {
            get
            {
                var result = base.KnownValues;
                var today = _clientContext.CurrentProperty.CurrentDate.Date;
                // If the property date is more than three days behind the computer's date, the
                // computer's date is used. For example, on 10 June a property date of 6 June
                // becomes 10 June, while 7 June is kept.
                if (today < DateTime.Today.AddDays(-3))
                    today = DateTime.Today;
                result["today"] = today;
                result["yesterday"] = today.AddDays(-1);
                // Weeks start on Monday because Sunday counts as day 7. For a Wednesday (3) the
                // start is today minus 2; for a Sunday it is today minus 6.
                result["thisweekstart"] = today.AddDays(-((today.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)today.DayOfWeek) - 1));
                // This adds seven days to the Monday start, so the result is the following Monday.
                // For a Wednesday it is today plus 5.
                result["thisweekend"] = today.AddDays(7 - ((today.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)today.DayOfWeek) - 1));
                result["oneweekago"] = today.AddDays(-7);
                result["currentWeek"] = today.AddDays(7);
                result["monthStart"] = new DateTime(today.Year, today.Month, 1);
                // Taking the first day of the next month and subtracting one day gives the last
                // day of this month, whatever its length, including February in leap years.
                result["monthEnd"] = new DateTime(today.Year, today.Month, 1).AddMonths(1).AddDays(-1);
                result["previousMonthStart"] = new DateTime(today.Year, today.Month, 1).AddMonths(-1);
                // The day before this month's first day is the previous month's last day.
                result["previousMonthEnd"] = new DateTime(today.Year, today.Month, 1).AddDays(-1);

                result["currentProperty"] = _clientContext.CurrentProperty.Code;

                // Pockets without a deleted date are split by the non-cash transfer flag into two
                // lists of codes separated by a comma and a space.
                result["bookingFolioCashPockets"] = string.Join(", ",
                    _clientContext.Dictionaries.StandardFolioPocket
                        .Where(a => !a.DeletedDate.HasValue && !a.IsNonCashTransfer)
                        .Select(a => a.Code));

                result["bookingFolioNonCashPockets"] = string.Join(", ",
                    _clientContext.Dictionaries.StandardFolioPocket
                        .Where(a => !a.DeletedDate.HasValue && a.IsNonCashTransfer)
                        .Select(a => a.Code));

                result["currentYearInt"] = today.Year;
                result["currentMonthInt"] = today.Month;

                return result;
            }
        }
    }
}
