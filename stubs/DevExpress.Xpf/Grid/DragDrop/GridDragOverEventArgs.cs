// Stand-in for the DevExpress WPF GridDragOverEventArgs (commercial control): a handler sets
// AllowDrop to accept or refuse the rows over the grid.
namespace DevExpress.Xpf.Grid.DragDrop
{
    public class GridDragOverEventArgs : GridDragDropEventArgsBase
    {
        public bool AllowDrop { get; set; }
    }
}
