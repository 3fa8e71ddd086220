/*
 * Shows an element only when exactly two bound values arrive: the first a bool equal to false and
 * the second a FolioViewModel. Any other input collapses it, including a null array, a different
 * count or other types. Conversion back is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;


namespace Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles.Converters
{
    public class IsObjectNewAndFolioIsNotEmptyToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null && values.Count() == 2 && values[0] is bool && values[1] is FolioViewModel && (bool)values[0] == false)
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
