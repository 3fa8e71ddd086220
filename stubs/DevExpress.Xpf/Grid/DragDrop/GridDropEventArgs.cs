// Stand-in for the DevExpress WPF GridDropEventArgs (commercial control): rows dropped before or
// after the row with the target handle.
namespace DevExpress.Xpf.Grid.DragDrop
{
    public class GridDropEventArgs : GridDragDropEventArgsBase
    {
        public int TargetRowHandle { get; set; }

        public DropTargetType DropTargetType { get; set; }
    }
}
