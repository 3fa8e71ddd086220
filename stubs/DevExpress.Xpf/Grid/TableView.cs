// Stand-in for the DevExpress WPF TableView (commercial control): the table view of a GridControl.
namespace DevExpress.Xpf.Grid
{
    public class TableView : DataViewBase
    {
    }
}
