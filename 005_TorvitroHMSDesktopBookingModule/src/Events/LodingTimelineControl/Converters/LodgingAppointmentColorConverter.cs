/*
 * Picks the fill brush for a timeline appointment by checking its state in a fixed order: foreign,
 * then selected, then group booking status New, then Confirmed or InHouse. Any other status, or no
 * group booking at all, falls through to CompletedBrush. Every brush comes from this converter's
 * own properties. The chosen brush gets its Opacity overwritten when Opacity is not 1.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineControl.Converters
{
    public class LodgingAppointmentColorConverter : IValueConverter
    {
        public SolidColorBrush DraftBrush { get; set; }
        public SolidColorBrush ConfirmedBrush { get; set; }
        public SolidColorBrush CompletedBrush { get; set; }
        public SolidColorBrush SelectedBrush { get; set; }
        public SolidColorBrush ForeignBrush { get; set; }
        public SolidColorBrush ForeignDraftBrush { get; set; }

        public double Opacity { get; set; } = 1;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a LodgingReservationAppointment throws InvalidCastException.
            LodgingReservationAppointment a = (LodgingReservationAppointment) value;

            SolidColorBrush brush = GetBrushByStatus(a);


            // The returned brush is the same instance for every appointment that maps to it, so
            // this changes its opacity for all of them. The default of 1 leaves the brush
            // untouched.
            if (this.Opacity != 1)
                brush.Opacity = this.Opacity;
            
            return brush;
        }

        private SolidColorBrush GetBrushByStatus(LodgingReservationAppointment appointment)
        {
            // Foreign is checked before selection, so a selected foreign appointment still gets
            // ForeignBrush.
            if (appointment.IsForeign)
            {
                return ForeignBrush;
            }
            if (appointment.IsSelected)
            {
                return SelectedBrush;
            }
            // Like the Status property, this checks GroupBooking for null.
            if (appointment.Model.GroupBooking?.Status ==
                (string)(EntityEnum<GroupBookingStatus>)GroupBookingStatus.New)
            {
                return DraftBrush;
            }
            // A null GroupBooking makes both comparisons false, so such appointments end on
            // CompletedBrush.
            if (appointment.Model.GroupBooking?.Status == (string)(EntityEnum<GroupBookingStatus>)GroupBookingStatus.Confirmed || appointment.Model.GroupBooking?.Status == (string)(EntityEnum<GroupBookingStatus>)GroupBookingStatus.InHouse)
                return ConfirmedBrush;
            return CompletedBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
