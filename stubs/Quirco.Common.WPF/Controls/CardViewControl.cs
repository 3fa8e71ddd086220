// Stand-in for the Quirco WPF controls: the frame a card view is shown in; it shows its content.
using System.Windows.Controls;

namespace Quirco.Common.WPF.Controls
{
    public class CardViewControl : ContentControl
    {
    }
}
