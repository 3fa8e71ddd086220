// Stand-in for the Quirco Prism extensions: something that can open in-program links.
using Quirco.Common.Entities;

namespace Quirco.Common.Prism.Navigation.Links
{
    public interface IHyperlinkHandler
    {
        bool CanHandleUri(HyperlinkUri uri);

        void Navigate(HyperlinkUri uri);
    }
}
