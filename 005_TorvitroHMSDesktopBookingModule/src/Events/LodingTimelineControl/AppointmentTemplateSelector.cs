/*
 * Hands every timeline appointment the same DataTemplate, taken from Content, whatever the item or
 * container is.
 */
using System.Windows;
using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineControl
{
    public class AppointmentTemplateSelector : DataTemplateSelector
    {
        public DataTemplate Content { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Returns null when Content was never set.
            return this.Content;
        }
    }
}
