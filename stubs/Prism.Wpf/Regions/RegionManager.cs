// Stand-in for Prism 6 (Prism.Wpf): the region manager and its attached properties. A control
// given a RegionName becomes a region (through the adapter mapped to its type) in the region
// manager it inherits, once it has one: at once, when it is loaded, or when UpdateRegions runs.
// A control that is loaded without an inherited manager uses the application's one. A region
// declared inside a view follows the manager the view gets from its own region: it leaves that
// manager when the view leaves its region, so that a view of the same kind shown later declares
// its region under the same name.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using CommonServiceLocator;

namespace Prism.Regions
{
    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(OnRegionNameChanged));

        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnRegionManagerChanged));

        public static readonly DependencyProperty RegionContextProperty =
            DependencyProperty.RegisterAttached("RegionContext", typeof(object), typeof(RegionManager), new PropertyMetadata(OnRegionContextChanged));

        private static readonly DependencyProperty HostedRegionProperty =
            DependencyProperty.RegisterAttached("HostedRegion", typeof(IRegion), typeof(RegionManager), null);

        private static readonly List<WeakReference<DependencyObject>> PendingTargets = new List<WeakReference<DependencyObject>>();

        public RegionManager()
        {
            Regions = new RegionCollection(this);
        }

        public IRegionCollection Regions { get; }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public static IRegionManager GetRegionManager(DependencyObject target)
        {
            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            target.SetValue(RegionManagerProperty, value);
        }

        public static object GetRegionContext(DependencyObject target)
        {
            return target.GetValue(RegionContextProperty);
        }

        public static void SetRegionContext(DependencyObject target, object value)
        {
            target.SetValue(RegionContextProperty, value);
        }

        /// <summary>
        /// Creates the regions declared in XAML that have found their region manager since.
        /// </summary>
        public static void UpdateRegions()
        {
            foreach (var reference in PendingTargets.ToList())
            {
                if (!reference.TryGetTarget(out var target))
                {
                    PendingTargets.Remove(reference);
                    continue;
                }
                if (TryCreateRegion(target, target is FrameworkElement element && element.IsLoaded))
                    PendingTargets.Remove(reference);
            }
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            ServiceLocator.Current.GetInstance<IRegionViewRegistry>().RegisterViewWithRegion(regionName, viewType);
            return this;
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            ServiceLocator.Current.GetInstance<IRegionViewRegistry>().RegisterViewWithRegion(regionName, getContentDelegate);
            return this;
        }

        /// <summary>
        /// A null navigationCallback is not rejected up front here, where Prism throws
        /// ArgumentNullException at once; here it fails only when the callback is invoked.
        /// </summary>
        public void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback)
        {
            if (!Regions.ContainsRegionWithName(regionName))
            {
                navigationCallback(new NavigationResult(new NavigationContext(null, source), false));
                return;
            }
            Regions[regionName].RequestNavigate(source, navigationCallback);
        }

        public void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback)
        {
            RequestNavigate(regionName, new Uri(source, UriKind.RelativeOrAbsolute), navigationCallback);
        }

        public void RequestNavigate(string regionName, string source)
        {
            RequestNavigate(regionName, source, r => { });
        }

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(d) || e.NewValue == null)
                return;
            var element = d as FrameworkElement;
            if (TryCreateRegion(d, element != null && element.IsLoaded))
                return;
            PendingTargets.Add(new WeakReference<DependencyObject>(d));
            if (element != null)
                element.Loaded += OnPendingTargetLoaded;
        }

        private static void OnPendingTargetLoaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            element.Loaded -= OnPendingTargetLoaded;
            var reference = PendingTargets.FirstOrDefault(r => r.TryGetTarget(out var target) && ReferenceEquals(target, element));
            if (reference != null && TryCreateRegion(element, true))
                PendingTargets.Remove(reference);
        }

        private static bool TryCreateRegion(DependencyObject target, bool isLoaded)
        {
            if (target.GetValue(HostedRegionProperty) != null)
                return true;
            if (!ServiceLocator.IsLocationProviderSet)
                return false;

            var manager = FindRegionManager(target);
            // Prism registers a region only with a manager found up the logical tree and never
            // falls back to the service locator's one; here a loaded control that finds none uses
            // the locator's manager instead.
            if (manager == null && isLoaded)
                manager = ServiceLocator.Current.GetInstance<IRegionManager>();
            if (manager == null)
                return false;

            var adapter = ServiceLocator.Current.GetInstance<RegionAdapterMappings>().GetMapping(target.GetType());
            var region = adapter.Initialize(target, GetRegionName(target));
            target.SetValue(HostedRegionProperty, region);
            if (GetRegionContext(target) != null)
                region.Context = GetRegionContext(target);
            manager.Regions.Add(region);

            var registry = ServiceLocator.Current.GetInstance<IRegionViewRegistry>();
            foreach (var view in registry.GetContents(region.Name))
                region.Add(view);
            registry.ContentRegistered += (sender, args) =>
            {
                // Here a region that has left its manager ignores views registered later; Prism's
                // auto-populate behavior adds them whenever the region name matches.
                if (args.RegionName == region.Name && region.RegionManager != null)
                    region.Add(args.GetView());
            };
            return true;
        }

        private static IRegionManager FindRegionManager(DependencyObject target)
        {
            for (var current = target; current != null; current = LogicalTreeHelper.GetParent(current))
            {
                var manager = GetRegionManager(current);
                if (manager != null)
                    return manager;
            }
            return null;
        }

        private static void OnRegionManagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d.GetValue(HostedRegionProperty) is IRegion region) || ReferenceEquals(region.RegionManager, e.NewValue))
                return;
            region.RegionManager?.Regions.Remove(region.Name);
            if (e.NewValue is IRegionManager manager)
                manager.Regions.Add(region);
        }

        private static void OnRegionContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d.GetValue(HostedRegionProperty) is IRegion region)
                region.Context = e.NewValue;
        }
    }
}
