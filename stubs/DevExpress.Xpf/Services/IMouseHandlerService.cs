// Stand-in for the DevExpress IMouseHandlerService (commercial control): the scheduler's mouse input.
using System.Windows.Forms;

namespace DevExpress.Services
{
    public interface IMouseHandlerService
    {
        void OnMouseWheel(MouseEventArgs e);
    }
}
