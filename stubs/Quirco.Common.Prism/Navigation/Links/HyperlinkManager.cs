// Stand-in for the Quirco Prism extensions: opens a link with the first handler that accepts it.
using System;
using System.Linq;
using Quirco.Common.Entities;

namespace Quirco.Common.Prism.Navigation.Links
{
    public class HyperlinkManager : IHyperlinkManager
    {
        private readonly IHyperLinkHandlerFactory _handlerFactory;

        public HyperlinkManager(IHyperLinkHandlerFactory handlerFactory)
        {
            _handlerFactory = handlerFactory;
        }

        public bool CanHandleUri(HyperlinkUri uri)
        {
            return _handlerFactory.GetHandlers().Any(h => h.CanHandleUri(uri));
        }

        public void Navigate(HyperlinkUri uri)
        {
            var handler = _handlerFactory.GetHandlers().FirstOrDefault(h => h.CanHandleUri(uri));
            if (handler == null)
                throw new InvalidOperationException("No handler opens the link " + uri);
            handler.Navigate(uri);
        }
    }
}
