// Stand-in for the DevExpress WPF grid's GridCellData (commercial control): what a cell template
// is given, with the row it belongs to.
namespace DevExpress.Xpf.Grid
{
    public class GridCellData
    {
        public RowData RowData { get; }
    }
}
