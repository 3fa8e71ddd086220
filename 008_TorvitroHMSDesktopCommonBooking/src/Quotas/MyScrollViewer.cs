/*
 * ScrollViewer that ignores the mouse wheel: the override skips the base scrolling behaviour
 * entirely.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Torvitro.HMS.Desktop.Common.Booking.Quotas
{
    public class MyScrollViewer : ScrollViewer
    {
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {

        }
    }
}
