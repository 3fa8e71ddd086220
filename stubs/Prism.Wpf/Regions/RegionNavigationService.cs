// Stand-in for Prism 6 (Prism.Wpf): navigation within a region. The active views (and their view
// models) that confirm navigation are asked first; then they are told they are left, the target
// view is found among the region's views (same type name, accepting the navigation) or resolved by
// that name through the service locator, Navigating is raised with it, and it is added, activated
// and told it is navigated to.
using System;
using System.Linq;
using System.Windows;
using CommonServiceLocator;

namespace Prism.Regions
{
    /// <summary>
    /// This service keeps no journal and raises neither Navigated nor NavigationFailed; Prism's
    /// service records each navigation in its Journal and raises those events after success or
    /// failure.
    /// </summary>
    public class RegionNavigationService : IRegionNavigationService
    {
        private readonly IServiceLocator _serviceLocator;

        public RegionNavigationService(IServiceLocator serviceLocator)
        {
            _serviceLocator = serviceLocator;
        }

        public IRegion Region { get; set; }

        public event EventHandler<RegionNavigationEventArgs> Navigating;

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback)
        {
            var context = new NavigationContext(this, target);
            try
            {
                var activeViews = Region.ActiveViews.ToArray();
                var participants = activeViews.SelectMany(ViewAndModel).OfType<IConfirmNavigationRequest>().ToArray();
                Confirm(participants, 0, context, () => Navigate(context, activeViews, navigationCallback), navigationCallback);
            }
            catch (Exception ex)
            {
                navigationCallback(new NavigationResult(context, ex));
            }
        }

        private static void Confirm(IConfirmNavigationRequest[] participants, int index, NavigationContext context, Action proceed, Action<NavigationResult> navigationCallback)
        {
            if (index == participants.Length)
            {
                proceed();
                return;
            }
            participants[index].ConfirmNavigationRequest(context, canNavigate =>
            {
                if (canNavigate)
                    Confirm(participants, index + 1, context, proceed, navigationCallback);
                else
                    navigationCallback(new NavigationResult(context, false));
            });
        }

        private void Navigate(NavigationContext context, object[] activeViews, Action<NavigationResult> navigationCallback)
        {
            try
            {
                foreach (var aware in activeViews.SelectMany(ViewAndModel).OfType<INavigationAware>())
                    aware.OnNavigatedFrom(context);
                var view = LoadContent(context);
                Navigating?.Invoke(this, new RegionNavigationEventArgs(context, view));
                if (!Region.Views.Contains(view))
                    Region.Add(view);
                Region.Activate(view);

                foreach (var aware in ViewAndModel(view).OfType<INavigationAware>())
                    aware.OnNavigatedTo(context);

                navigationCallback(new NavigationResult(context, true));
            }
            catch (Exception ex)
            {
                navigationCallback(new NavigationResult(context, ex));
            }
        }

        private object LoadContent(NavigationContext context)
        {
            var text = context.Uri.IsAbsoluteUri ? context.Uri.AbsolutePath : context.Uri.OriginalString;
            var query = text.IndexOf('?');
            var contract = (query < 0 ? text : text.Substring(0, query)).Trim('/');

            var existing = Region.Views
                .Where(v => v.GetType().Name == contract || v.GetType().FullName == contract)
                .FirstOrDefault(v => ViewAndModel(v).OfType<INavigationAware>().All(a => a.IsNavigationTarget(context)));
            return existing ?? _serviceLocator.GetInstance<object>(contract);
        }

        private static object[] ViewAndModel(object view)
        {
            var model = (view as FrameworkElement)?.DataContext;
            return model == null || ReferenceEquals(model, view) ? new[] { view } : new[] { view, model };
        }
    }
}
