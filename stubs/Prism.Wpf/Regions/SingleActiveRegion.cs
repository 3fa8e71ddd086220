// Stand-in for Prism 6 (Prism.Wpf): a region with at most one active view; activating a view
// deactivates the one shown before it.
using System.Linq;

namespace Prism.Regions
{
    public class SingleActiveRegion : Region
    {
        public override void Activate(object view)
        {
            var current = ActiveViews.FirstOrDefault();
            if (current != null && !ReferenceEquals(current, view))
                Deactivate(current);
            base.Activate(view);
        }
    }
}
