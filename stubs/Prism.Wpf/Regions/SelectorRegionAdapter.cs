// Stand-in for Prism 6 (Prism.Wpf): a Selector (TabControl, ListBox...) region lists its views and
// keeps the selection and the region's active views alike.
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls.Primitives;

namespace Prism.Regions
{
    public class SelectorRegionAdapter : IRegionAdapter
    {
        public IRegion Initialize(object regionTarget, string regionName)
        {
            var selector = (Selector)regionTarget;
            var region = new Region { Name = regionName };
            // An ItemsSource that is already set is replaced without error, where Prism throws
            // InvalidOperationException.
            selector.ItemsSource = region.Views;
            region.ActiveViews.CollectionChanged += (sender, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                    selector.SelectedItem = e.NewItems[0];
                else if (selector.SelectedItem != null && !region.ActiveViews.Contains(selector.SelectedItem))
                    selector.SelectedItem = region.ActiveViews.LastOrDefault();
            };
            selector.SelectionChanged += (sender, e) =>
            {
                if (e.OriginalSource != selector)
                    return;
                foreach (var item in e.RemovedItems)
                {
                    if (region.ActiveViews.Contains(item))
                        region.Deactivate(item);
                }
                foreach (var item in e.AddedItems)
                {
                    if (region.Views.Contains(item) && !region.ActiveViews.Contains(item))
                        region.Activate(item);
                }
            };
            return region;
        }
    }
}
