// Stand-in for the Quirco MVVM framework: asks a card's view to scroll to the named anchor
// (a section of the card).
using Prism.Events;

namespace Quirco.Common.Mvvm.ViewModels.Events
{
    public class AnchorNavigationEvent : PubSubEvent<string>
    {
    }
}
