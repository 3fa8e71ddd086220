// Stand-in for Prism 6 (Prism.Wpf): a region that holds views, any number of them active. Views
// are ordered by their ViewSortHint (views without one first, then in the order added); the
// region's Context is handed to each view's RegionContext; activation is told to views and view
// models that are IActiveAware.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonServiceLocator;

namespace Prism.Regions
{
    public class Region : IRegion
    {
        private readonly List<ItemMetadata> _items = new List<ItemMetadata>();
        private readonly ViewsCollection _views;
        private readonly ViewsCollection _activeViews;
        private object _context;
        private IRegionNavigationService _navigationService;

        public Region()
        {
            _views = new ViewsCollection(() => Sorted(_items));
            _activeViews = new ViewsCollection(() => Sorted(_items.Where(i => i.IsActive)));
        }

        public string Name { get; set; }

        public IViewsCollection Views => _views;

        public IViewsCollection ActiveViews => _activeViews;

        public IRegionManager RegionManager { get; set; }

        public object Context
        {
            get { return _context; }
            set
            {
                _context = value;
                foreach (var item in _items)
                    PassContext(item.Item);
            }
        }

        public IRegionNavigationService NavigationService
        {
            get
            {
                if (_navigationService == null)
                {
                    _navigationService = ServiceLocator.Current.GetInstance<IRegionNavigationService>();
                    _navigationService.Region = this;
                }
                return _navigationService;
            }
            set { _navigationService = value; }
        }

        public IRegionManager Add(object view)
        {
            return Add(view, null);
        }

        /// <summary>
        /// Prism 6 throws ArgumentException when this overload gets a null or empty name; this stub
        /// takes a null name as no name and accepts an empty one as a name.
        /// </summary>
        public virtual IRegionManager Add(object view, string viewName)
        {
            if (view == null)
                throw new ArgumentNullException(nameof(view));
            if (_items.Any(i => ReferenceEquals(i.Item, view)))
                throw new InvalidOperationException("The view is already in the region.");
            if (viewName != null && _items.Any(i => i.Name == viewName))
                throw new InvalidOperationException($"A view with the name '{viewName}' is already in the region.");

            if (view is DependencyObject dependencyObject && RegionManager != null)
                Regions.RegionManager.SetRegionManager(dependencyObject, RegionManager);
            PassContext(view);
            _items.Add(new ItemMetadata(view, viewName));
            _views.Refresh();
            return RegionManager;
        }

        public virtual void Remove(object view)
        {
            var item = GetItem(view);
            _items.Remove(item);
            _views.Refresh();
            if (item.IsActive)
            {
                _activeViews.Refresh();
                SetActive(view, false);
            }
            if (view is DependencyObject dependencyObject && Regions.RegionManager.GetRegionManager(dependencyObject) == RegionManager)
                dependencyObject.ClearValue(Regions.RegionManager.RegionManagerProperty);
        }

        public virtual void Activate(object view)
        {
            var item = GetItem(view);
            if (item.IsActive)
                return;
            item.IsActive = true;
            _activeViews.Refresh();
            SetActive(view, true);
        }

        public virtual void Deactivate(object view)
        {
            var item = GetItem(view);
            if (!item.IsActive)
                return;
            item.IsActive = false;
            _activeViews.Refresh();
            SetActive(view, false);
        }

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback)
        {
            NavigationService.RequestNavigate(target, navigationCallback);
        }

        private ItemMetadata GetItem(object view)
        {
            var item = _items.FirstOrDefault(i => ReferenceEquals(i.Item, view));
            if (item == null)
                throw new ArgumentException("The view is not in the region.", nameof(view));
            return item;
        }

        private void PassContext(object view)
        {
            if (view is DependencyObject dependencyObject)
                RegionContext.GetObservableContext(dependencyObject).Value = _context;
        }

        private static void SetActive(object view, bool isActive)
        {
            if (view is IActiveAware activeView)
                activeView.IsActive = isActive;
            if (view is FrameworkElement element && element.DataContext is IActiveAware activeModel && !ReferenceEquals(activeModel, view))
                activeModel.IsActive = isActive;
        }

        private static IEnumerable<object> Sorted(IEnumerable<ItemMetadata> items)
        {
            return items.Select(i => i.Item).OrderBy(SortHint, StringComparer.Ordinal);
        }

        private static string SortHint(object view)
        {
            var hint = (ViewSortHintAttribute)Attribute.GetCustomAttribute(view.GetType(), typeof(ViewSortHintAttribute), true);
            return hint == null ? string.Empty : "\u0001" + hint.Hint;
        }
    }
}
