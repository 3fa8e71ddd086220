/*
 * Turns an appointment and its drawn width into left and right margins that inset the bar by the
 * reservation's assembly and disassembly minutes.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineControl.Converters
{
    public class AppointmentMarginConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }
            if (values.Length != 2)
            {
                throw new ArgumentException("2 parameters expected", "values");
            }
            // The binding must supply the appointment first and its width as a double second.
            // Other types throw InvalidCastException.
            LodgingReservationAppointment appointment = (LodgingReservationAppointment)values[0];
            double width = (double)values[1];
            var totalMinutes = (appointment.End - appointment.Begin).TotalMinutes;
            
            // A zero or negative span would make the division below meaningless, so no inset is
            // applied.
            if (totalMinutes <= 0)
                return new Thickness(0);

            // With a 600-minute span, a 300-pixel width and 60 assembly minutes, left = 60 * 300 /
            // 600 = 30 pixels.
            double left = (double) appointment.Model.AssemblyTimeMinutes * width / totalMinutes;
            double right = (double) appointment.Model.DisassemblyTimeMinutes * width / totalMinutes;
            return new Thickness(left, 0, right, 0);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way binding is supported.
            throw new NotImplementedException();
        }
    }
}
