// Stand-in for the DevExpress WPF grid (commercial): how many rows or cells can be selected.
namespace DevExpress.Xpf.Grid
{
    public enum MultiSelectMode
    {
        None,
        Row,
        MultipleRow,
        Cell
    }
}
