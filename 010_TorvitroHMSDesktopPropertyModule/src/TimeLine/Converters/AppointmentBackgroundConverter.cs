/*
 * Picks the background brush for a timeline appointment from two bound values: the appointment
 * view model and the active colorizing mode. Repair appointments take RepairBackground; otherwise
 * the mode selects rate, status, tag-group or gender colouring, with white as the fallback. A
 * solid white or transparent result is then swapped for TransparentReplacerBrush when one is set,
 * and an Opacity other than 1 is applied to a clone. Status colouring reuses
 * AppointmentStatusToStyleConverter by reading the Background setter out of the style it returns.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.PropertyModule.RoomsTimeLine;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine.Converters
{
    /// <summary>
    /// Converter to set appointment background color depending on it's rate.
    /// 
    /// <para>
    /// Has a parameter to set transparency in order to avoid conflict with appointment highlight mechanics.
    /// </para>
    /// </summary>
    public class AppointmentBackgroundConverter : IMultiValueConverter
    {
        /// <summary>
        /// Applied in Convert to the chosen brush when not 1; the early white fallbacks for bad
        /// input are returned without it.
        /// </summary>
        public float Opacity { get; set; } = 1f;

        public AppointmentStatusToStyleConverter StatusToStyleConverter { get; set; }

        public Brush TransparentReplacerBrush { get; set; }

        public Brush RepairBackground { get; set; }


        private static Brush DefaultBackground = Brushes.White;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A binding that does not supply exactly two values, or supplies values of other
            // types, yields plain white.
            if (values?.Length != 2)
                return DefaultBackground;

            var appointment = values[0] as RoomTimeLineViewModel;
            if (appointment == null)
                return DefaultBackground;

            var mode = values[1] as AppointmentColorizingModeViewModel;
            if (mode == null)
                return DefaultBackground;

            Brush result = DefaultBackground;
            if (appointment.RepairRequestInfo != null)
            {
                result = RepairBackground;
            }
            else
            {
                switch (mode.Mode)
                {
                    case AppointmentColorizingMode.Rate:
                        result = GetRateBrush(appointment);
                        break;
                    case AppointmentColorizingMode.Status:
                        result = GetStatusBrush(appointment, StatusToStyleConverter);
                        break;
                    case AppointmentColorizingMode.TagGroup:
                        // The cast requires a TagGroup mode to arrive as
                        // TagGroupAppointmentColorizingModeViewModel; any other type throws
                        // InvalidCastException.
                        result = GetTagBrush(appointment, (TagGroupAppointmentColorizingModeViewModel)mode);
                        break;
                    case AppointmentColorizingMode.Gender:
                        result = GetGenderBrush(appointment);
                        break;
                    default:
                        result = DefaultBackground;
                        break;
                }
            }
            var t = result as SolidColorBrush;

            if(t!=null && TransparentReplacerBrush!=null)
            {
                // Only solid brushes are tested, so a white tag colour or a transparent rate
                // colour is shown with the replacer brush instead.
                if (t.Color == Colors.White || t.Color == Colors.Transparent)
                {
                    result = TransparentReplacerBrush;
                }
            }

            if (Opacity != 1)
            {
                // Cloned so that setting Opacity changes a private copy rather than a shared brush
                // such as the static white default.
                result = result.Clone();
                result.Opacity = Opacity;
            }

            return result;
        }

        private Brush GetGenderBrush(RoomTimeLineViewModel appointment)
        {
            // Genders are compared through the string form of EntityEnum<Gender>; any other or
            // missing value gives white.
            if (appointment.ReservationInfo?.Gender == (string)(EntityEnum<Gender>)Gender.Male)
                return GenderMale;
            else if (appointment.ReservationInfo?.Gender == (string)(EntityEnum<Gender>)Gender.Female)
                return GenderFemale;
            else return DefaultBackground;
        }

        public Brush GenderMale { get; set; }
        public Brush GenderFemale { get; set; }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private static Brush GetTagBrush(RoomTimeLineViewModel appointment, TagGroupAppointmentColorizingModeViewModel mode)
        {
            // Takes the first of the reservation's tags whose group matches the selected tag
            // group; no match or no reservation gives white.
            var tag = appointment.ReservationInfo?.Tags.Tags.FirstOrDefault(t => t.TagGroupId == mode.TagGroup.Id);
            if (tag == null)
                return DefaultBackground;
            return new SolidColorBrush(tag.Color);
        }

        private static Brush GetRateBrush(RoomTimeLineViewModel appointment)
        {
            if (appointment.ReservationInfo == null)
                return DefaultBackground;
            return new SolidColorBrush(appointment.ReservationInfo.Rate.Color);
        }

        private static Brush GetStatusBrush(RoomTimeLineViewModel appointment, IValueConverter statusToStyleConverter)
        {
            // A missing converter, a null style or a style without a Background setter all fall
            // back to white.
            var style = (Style)statusToStyleConverter?.Convert(appointment, typeof(Style), null, null);
            return (Brush)style?.Setters
                .OfType<Setter>()
                .FirstOrDefault(s => s.Property == Control.BackgroundProperty)
                ?.Value
                ?? DefaultBackground;
        }
    }
}
