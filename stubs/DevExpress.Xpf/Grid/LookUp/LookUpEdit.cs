// Stand-in for the DevExpress WPF LookUpEdit (commercial control): an editor that picks its value
// from a drop-down grid.
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid.LookUp
{
    public class LookUpEdit : PopupBaseEdit
    {
    }
}
