// Stand-in for the Quirco common library: an entity that knows the link that opens it.
namespace Quirco.Common.Entities
{
    public interface IHyperLinkUriProvider
    {
        HyperlinkUri HyperLinkUri { get; }
    }
}
