/*
 * One-way binding converter that takes a DashboardIndicatorViewModel and returns the count stored
 * in its SlicedData under the converter parameter as the key.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Torvitro.HMS.Desktop.PropertyModule.PropertyDashboard
{
    public class SliceExtractConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var indicator = (DashboardIndicatorViewModel) value;
            if ((indicator == null) || (indicator.SlicedData == null))
                return null;
            // A missing key gives 0, while a null indicator or null slice data gives null.
            if (indicator.SlicedData.ContainsKey(parameter))
                return indicator.SlicedData[parameter];
            
                return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }


}
