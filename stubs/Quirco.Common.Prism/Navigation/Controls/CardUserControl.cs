// Stand-in for the Quirco Prism extensions: activatable user control that shows a card.
namespace Quirco.Common.Prism.Navigation.Controls
{
    public class CardUserControl : ActivatableUserControl
    {
    }
}
