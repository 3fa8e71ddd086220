// Stand-in for the Quirco WPF library: colour helpers.
using System;
using System.Globalization;
using System.Windows.Media;

namespace Quirco.Common.WPF
{
    public static class WpfRenderUtil
    {
        /// <summary>
        /// Reads a colour written by Color.ToString(): "#AARRGGBB" or the scRGB form
        /// "sc#a, r, g, b".
        /// </summary>
        public static Color GetColorFromScRgbString(string value)
        {
            value = value.Trim();
            if (value.StartsWith("sc#", StringComparison.OrdinalIgnoreCase))
            {
                var parts = value.Substring(3).Split(',');
                var f = new float[parts.Length];
                for (int i = 0; i < parts.Length; i++)
                    f[i] = float.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
                return f.Length == 3 ? Color.FromScRgb(1f, f[0], f[1], f[2]) : Color.FromScRgb(f[0], f[1], f[2], f[3]);
            }
            return (Color)ColorConverter.ConvertFromString(value);
        }

        /// <summary>
        /// Perceived brightness, 0 (black) to 255 (white).
        /// </summary>
        public static int Brightness(Color c)
        {
            return (int)Math.Sqrt(c.R * c.R * .241 + c.G * c.G * .691 + c.B * c.B * .068);
        }

        /// <summary>
        /// The same hue with the given lightness (0..1).
        /// </summary>
        public static Color ChangeLightness(Color color, float lightness)
        {
            double r = color.R / 255.0, g = color.G / 255.0, b = color.B / 255.0;
            double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b));
            double h = 0, s = 0, l = (max + min) / 2;
            if (max != min)
            {
                double d = max - min;
                s = l > 0.5 ? d / (2 - max - min) : d / (max + min);
                if (max == r) h = (g - b) / d + (g < b ? 6 : 0);
                else if (max == g) h = (b - r) / d + 2;
                else h = (r - g) / d + 4;
                h /= 6;
            }
            return FromHsl(color.A, h, s, lightness);
        }

        internal static Color FromHsl(byte alpha, double h, double s, double l)
        {
            if (s == 0)
            {
                var v = (byte)Math.Round(l * 255);
                return Color.FromArgb(alpha, v, v, v);
            }
            double q = l < 0.5 ? l * (1 + s) : l + s - l * s;
            double p = 2 * l - q;
            return Color.FromArgb(alpha, ToByte(HueToRgb(p, q, h + 1.0 / 3)), ToByte(HueToRgb(p, q, h)), ToByte(HueToRgb(p, q, h - 1.0 / 3)));
        }

        private static byte ToByte(double v)
        {
            return (byte)Math.Round(Math.Max(0, Math.Min(1, v)) * 255);
        }

        private static double HueToRgb(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            if (t < 1.0 / 6) return p + (q - p) * 6 * t;
            if (t < 1.0 / 2) return q;
            if (t < 2.0 / 3) return p + (q - p) * (2.0 / 3 - t) * 6;
            return p;
        }
    }
}
