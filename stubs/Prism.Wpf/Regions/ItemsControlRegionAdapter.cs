// Stand-in for Prism 6 (Prism.Wpf): an ItemsControl region lists all of its views, all active.
using System.Windows.Controls;

namespace Prism.Regions
{
    public class ItemsControlRegionAdapter : IRegionAdapter
    {
        public IRegion Initialize(object regionTarget, string regionName)
        {
            var control = (ItemsControl)regionTarget;
            var region = new AllActiveRegion { Name = regionName };
            control.ItemsSource = region.Views;
            return region;
        }
    }
}
