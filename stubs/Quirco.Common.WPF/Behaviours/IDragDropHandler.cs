// Stand-in for the Quirco WPF library: marks a view model that takes part in drag and drop
// (DraggedIn, DraggedOut, AcceptsDrop of an IDataObject).
namespace Quirco.Common.WPF.Behaviours
{
    public interface IDragDropHandler
    {
    }
}
