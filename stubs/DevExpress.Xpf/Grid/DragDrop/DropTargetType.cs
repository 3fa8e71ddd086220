// Stand-in for the DevExpress WPF DropTargetType (commercial control): where dropped rows go.
namespace DevExpress.Xpf.Grid.DragDrop
{
    public enum DropTargetType
    {
        None,
        Before,
        After
    }
}
