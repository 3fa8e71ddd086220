// Stand-in for Prism 6 (Prism.Wpf): a region whose views are all active, so none can be
// deactivated.
using System;

namespace Prism.Regions
{
    public class AllActiveRegion : Region
    {
        public override IRegionManager Add(object view, string viewName)
        {
            var manager = base.Add(view, viewName);
            Activate(view);
            return manager;
        }

        public override void Deactivate(object view)
        {
            throw new InvalidOperationException("Deactivation is not possible in this type of region.");
        }
    }
}
