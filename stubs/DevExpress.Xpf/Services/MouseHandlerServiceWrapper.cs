// Stand-in for the DevExpress MouseHandlerServiceWrapper (commercial control): a mouse handler
// service that passes input on to the one it wraps unless a subclass handles it.
using System.Windows.Forms;

namespace DevExpress.Services
{
    public class MouseHandlerServiceWrapper : IMouseHandlerService
    {
        public MouseHandlerServiceWrapper(IMouseHandlerService service)
        {
            Service = service;
        }

        protected IMouseHandlerService Service { get; }

        public virtual void OnMouseWheel(MouseEventArgs e)
        {
            Service?.OnMouseWheel(e);
        }
    }
}
