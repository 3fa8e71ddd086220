// Stand-in for Prism 6 (Prism.Wpf): makes a region out of a control and keeps the control showing
// the region's views.
namespace Prism.Regions
{
    public interface IRegionAdapter
    {
        IRegion Initialize(object regionTarget, string regionName);
    }
}
