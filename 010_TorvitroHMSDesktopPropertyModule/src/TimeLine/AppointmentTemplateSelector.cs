/*
 * Chooses the data template for timeline appointments, returning Full for every item and
 * container.
 */
using System.Windows;
using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine
{
    public class AppointmentTemplateSelector : DataTemplateSelector
    {
        public DataTemplate Lite { get; set; }
        public DataTemplate Full { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return Full;
        }
    }
}
