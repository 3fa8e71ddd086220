// Stand-in for the DevExpress WPF BaseEdit (commercial control): the base of the editors.
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public class BaseEdit : Control
    {
    }
}
