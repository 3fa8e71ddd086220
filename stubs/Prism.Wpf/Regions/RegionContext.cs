// Stand-in for Prism 6 (Prism.Wpf): the region context a view receives from the region it is in.
using System.Windows;
using Prism.Common;

namespace Prism.Regions
{
    public static class RegionContext
    {
        private static readonly DependencyProperty ObservableRegionContextProperty =
            DependencyProperty.RegisterAttached("ObservableRegionContext", typeof(ObservableObject<object>), typeof(RegionContext), null);

        public static ObservableObject<object> GetObservableContext(DependencyObject view)
        {
            var context = (ObservableObject<object>)view.GetValue(ObservableRegionContextProperty);
            if (context == null)
            {
                context = new ObservableObject<object>();
                view.SetValue(ObservableRegionContextProperty, context);
            }
            return context;
        }
    }
}
