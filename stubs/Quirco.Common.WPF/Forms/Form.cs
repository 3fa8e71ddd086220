// Stand-in for the Quirco WPF library: a form, a panel that lays out its fields one under
// another.
using System.Windows.Controls;

namespace Quirco.Common.WPF.Forms
{
    public class Form : ItemsControl
    {
    }
}
