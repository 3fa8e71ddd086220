// Stand-in for Prism 6 (Prism.Wpf): a ContentControl region shows its one active view; a view
// added while none is active becomes the active one.
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;

namespace Prism.Regions
{
    public class ContentControlRegionAdapter : IRegionAdapter
    {
        public IRegion Initialize(object regionTarget, string regionName)
        {
            var control = (ContentControl)regionTarget;
            var region = new SingleActiveRegion { Name = regionName };
            region.ActiveViews.CollectionChanged += (sender, e) => control.Content = region.ActiveViews.FirstOrDefault();
            region.Views.CollectionChanged += (sender, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add && !region.ActiveViews.Any())
                    region.Activate(e.NewItems[0]);
            };
            return region;
        }
    }
}
