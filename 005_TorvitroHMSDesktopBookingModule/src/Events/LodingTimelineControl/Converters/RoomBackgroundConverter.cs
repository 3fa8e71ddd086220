/*
 * Paints a hall row's background in its room type's color at 55 percent opacity, read from the
 * bound LodgingResourceViewModel.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineControl.Converters
{
    public class RoomBackgroundConverter : IValueConverter
    {
        public object Convert(object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            var room = (LodgingResourceViewModel)value;
            // A new brush is made for each call, so the opacity setting never touches a brush
            // shared with other rows.
            return new SolidColorBrush(room.Room.RoomType.Color) {Opacity = 0.55};
        }

        public object ConvertBack(object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Only one-way binding is supported.
            throw new NotImplementedException();
        }
    }
}
