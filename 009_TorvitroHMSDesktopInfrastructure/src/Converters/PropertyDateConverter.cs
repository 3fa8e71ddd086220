/*
 * WPF value converter that ignores its input and returns a date relative to the current property's
 * business date, chosen by DateType. ConvertBack is not supported, so the converter only suits
 * one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using CommonServiceLocator;

namespace Torvitro.HMS.Desktop.Infrastructure.Converters
{
    public class PropertyDateConverter : IValueConverter
    {
        public PropertyDateName DateType { get; set; }

        public PropertyDateConverter()
        {
            DateType = PropertyDateName.Today;
        }

        /// <summary>
        /// Resolved from the service locator on each access, so every conversion reads the property
        /// that is current at that moment.
        /// </summary>
        protected ViewModelContext Context => ServiceLocator.Current.GetInstance<ViewModelContext>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime now = Context.CurrentProperty.CurrentDate;
            DateTime result;

            switch (DateType)
            {
                case PropertyDateName.Today:
                    return now;
                case PropertyDateName.Tomorrow:
                    return now.AddDays(+1);
                case PropertyDateName.Yesterday:
                    return now.AddDays(-1);
                case PropertyDateName.ThisWeekStart:
                    // Sunday is treated as day 7, so the week runs Monday to Sunday. E.g.
                    // Wednesday (3) steps back 2 days and Sunday steps back 6, and both land on
                    // Monday.
                    return now.AddDays(-(now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek) + 1);

                case PropertyDateName.ThisWeekEnd:
                    // Lands on the Monday after this week: Wednesday moves forward 5 days and
                    // Sunday moves forward 1.
                    return now.AddDays(7 - (now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek) + 1);

                case PropertyDateName.OneWeekAgo:
                    return now.AddDays(-7);

                case PropertyDateName.CurrentWeek:
                    // Returns the date seven days ahead, not the start of a week.
                    return now.AddDays(7);

                case PropertyDateName.MonthStart:
                    // The month cases build dates at midnight, whereas the day-based cases keep
                    // the time of day of CurrentDate.
                    return new DateTime(now.Year, now.Month, 1);

                case PropertyDateName.MonthEnd:

                    // The first of next month minus one day gives the last day of this month; e.g.
                    // any day in February of a leap year gives the 29th.
                    result = new DateTime(now.Year, now.Month, 1);
                    result = result.AddMonths(1);
                    return result.AddDays(-1);

                case PropertyDateName.PreviousMonthStart:
                    result = new DateTime(now.Year, now.Month, 1);
                    return result.AddMonths(-1);

                case PropertyDateName.PreviousMonthEnd:
                    // The first of this month minus one day is the last day of the previous month.
                    result = new DateTime(now.Year, now.Month, 1);
                    return result.AddDays(-1);

            }

            // Reached only for a DateType value not handled above.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
