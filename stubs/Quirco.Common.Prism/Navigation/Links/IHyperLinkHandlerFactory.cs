// Stand-in for the Quirco Prism extensions: gives the link handlers registered so far.
using System.Collections.Generic;

namespace Quirco.Common.Prism.Navigation.Links
{
    public interface IHyperLinkHandlerFactory
    {
        IEnumerable<IHyperlinkHandler> GetHandlers();
    }
}
