// Stand-in for the DevExpress WPF grid's RowData (commercial control): one row's data item.
namespace DevExpress.Xpf.Grid
{
    public class RowData
    {
        public RowData(object row)
        {
            Row = row;
        }

        public object Row { get; }
    }
}
