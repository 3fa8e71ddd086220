/*
 * Chooses which cell template the availability grid uses for each item by checking its runtime
 * type. Each template comes from a settable property, and any unmatched item falls back to the
 * base selector.
 */
using System.Windows;
using System.Windows.Controls;
using Torvitro.HMS.Desktop.Common.Booking.Availability.Cells;

namespace Torvitro.HMS.Desktop.Common.Booking.Availability
{
    public class AvailabilityCellTemplateSelector:DataTemplateSelector
    {
        public DataTemplate RegularCell { get; set; }
        public DataTemplate QuotaCell { get; set; }
        public DataTemplate QuotaOverviewCell { get; set; }
        public DataTemplate DummyCell { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The checks run in order and the first match wins, so an item that passes several
            // type tests gets the earliest listed template.
            if (item is AvailabilityQuotaOverallCell) return QuotaOverviewCell;
            if (item is AvailabilityQuotaCell) return QuotaCell;
            if (item is AvailabilityDummyCell) return DummyCell;
            if (item is AvailabilityCell) return RegularCell;
            return base.SelectTemplate(item, container);
        }
    }
}
