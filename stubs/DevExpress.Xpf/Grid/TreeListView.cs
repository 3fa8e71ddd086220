// Stand-in for the DevExpress WPF TreeListView (commercial control): the tree view of a GridControl.
namespace DevExpress.Xpf.Grid
{
    public class TreeListView : DataViewBase
    {
    }
}
