// Stand-in for the Quirco common library: something that can be linked to.
namespace Quirco.Common.Entities
{
    public interface IHyperlinkUriAware
    {
        HyperlinkUri HyperlinkUri { get; }
    }
}
