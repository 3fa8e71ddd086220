// Stand-in for the Quirco Prism extensions: opens in-program links through the handler that
// knows them.
using Quirco.Common.Entities;

namespace Quirco.Common.Prism.Navigation.Links
{
    public interface IHyperlinkManager
    {
        bool CanHandleUri(HyperlinkUri uri);

        void Navigate(HyperlinkUri uri);
    }
}
