// Stand-in for the Quirco Prism extensions: remembers the items (cards) the user opened lately.
namespace Quirco.Common.Prism.Navigation
{
    public interface IRecentItemsModel
    {
        void Add(object item);
    }
}
