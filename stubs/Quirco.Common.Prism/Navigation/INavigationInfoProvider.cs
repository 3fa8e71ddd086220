// Stand-in for the Quirco Prism extensions: what navigation shows of a card: its title and whether
// it is the card shown now.
namespace Quirco.Common.Prism.Navigation
{
    public interface INavigationInfoProvider
    {
        string Title { get; }

        bool IsActiveOnUi { get; }
    }
}
