// Stand-in for Prism 6 (Prism.Wpf): a view or view model that may refuse to be navigated away from.
using System;

namespace Prism.Regions
{
    public interface IConfirmNavigationRequest : INavigationAware
    {
        void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback);
    }
}
