// Stand-in for the Quirco Prism extensions: the link handlers are the named IHyperlinkHandler
// registrations of the container (modules add theirs when they load).
using System.Collections.Generic;
using Unity;

namespace Quirco.Common.Prism.Navigation.Links
{
    public class HyperLinkHandlerFactory : IHyperLinkHandlerFactory
    {
        private readonly IUnityContainer _container;

        public HyperLinkHandlerFactory(IUnityContainer container)
        {
            _container = container;
        }

        public IEnumerable<IHyperlinkHandler> GetHandlers()
        {
            return _container.ResolveAll<IHyperlinkHandler>();
        }
    }
}
