// Stand-in for the Quirco WPF library: evenly spread distinct colours.
using System.Collections.Generic;
using System.Windows.Media;

namespace Quirco.Common.WPF
{
    public static class ColorGenerator
    {
        /// <summary>
        /// Exactly count colours, hues spread around the colour wheel.
        /// </summary>
        public static IEnumerable<Color> Generate(int count)
        {
            for (int i = 0; i < count; i++)
                yield return WpfRenderUtil.FromHsl(255, (double)i / count, 0.65, 0.6);
        }
    }
}
