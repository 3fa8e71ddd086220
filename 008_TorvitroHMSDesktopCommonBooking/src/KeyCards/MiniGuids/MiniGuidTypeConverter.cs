/*
 * Lets the component-model type-conversion machinery turn strings into MiniGuid values and back.
 * Parsing is delegated to MiniGuid.TryParse and formatting to its ToString.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Torvitro.HMS.Desktop.Common.Booking.KeyCards.MiniGuids
{
    public class MiniGuidTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            MiniGuid miniGuid;
            // The value is cast to string, so other source types throw; text that fails to parse
            // falls to the base converter, which throws NotSupportedException.
            if (MiniGuid.TryParse((string)value, out miniGuid))
                return miniGuid;
            else
                return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Casts to MiniGuid and formats it whatever destinationType is requested.
            return ((MiniGuid)value).ToString();
        }
    }
}
