// Stand-in for the DevExpress WPF grid's RowData (commercial control): one row's data item.
namespace DevExpress.Xpf.Grid
{
    public class RowData
    {
        public object Row { get; }
    }
}
