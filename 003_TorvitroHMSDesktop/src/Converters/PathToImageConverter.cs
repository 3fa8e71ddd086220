/*
 * Converts a bound path into an image source for WPF. A local file path is read into a fully
 * loaded bitmap, and a string beginning with "http" is returned unchanged. Any other value, or any
 * failure, yields null.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Torvitro.HMS.Desktop.Converters
{
    public class PathToImageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var path = value as string;
                if (path != null)
                {
                    if (!path.ToUpperInvariant().StartsWith("HTTP"))
                    {
                        var res = new BitmapImage();
                        using (var stream = File.OpenRead(path))
                        {
                            res.BeginInit();
                            res.StreamSource = stream;
                            // OnLoad reads the whole image during EndInit, so the bitmap stays
                            // usable after the using block closes the file.
                            res.CacheOption = BitmapCacheOption.OnLoad;
                            res.EndInit();
                            return res;
                        }
                    }
                    return path;
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
