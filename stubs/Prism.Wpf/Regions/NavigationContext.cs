// Stand-in for Prism 6 (Prism.Wpf): one navigation request: the region's navigation service, the
// target URI and the parameters of its query.
using System;

namespace Prism.Regions
{
    public class NavigationContext
    {
        public NavigationContext(IRegionNavigationService navigationService, Uri uri)
        {
            NavigationService = navigationService;
            Uri = uri;
            var text = uri == null ? string.Empty : uri.OriginalString;
            var query = text.IndexOf('?');
            Parameters = new NavigationParameters(query < 0 ? string.Empty : text.Substring(query));
        }

        public IRegionNavigationService NavigationService { get; }

        public Uri Uri { get; }

        public NavigationParameters Parameters { get; }
    }
}
