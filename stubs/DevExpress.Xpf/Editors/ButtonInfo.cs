// Stand-in for the DevExpress WPF ButtonInfo (commercial control): one button of a ButtonEdit.
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public class ButtonInfo : FrameworkContentElement
    {
    }
}
