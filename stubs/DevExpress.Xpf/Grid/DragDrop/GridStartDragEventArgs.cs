// Stand-in for the DevExpress WPF GridStartDragEventArgs (commercial control).
namespace DevExpress.Xpf.Grid.DragDrop
{
    public class GridStartDragEventArgs : GridDragDropEventArgsBase
    {
    }
}
