// Stand-in for the Quirco Prism extensions: the items (cards) the user opened lately.
using System.Collections.ObjectModel;

namespace Quirco.Common.Prism.Navigation
{
    public interface IRecentItemsModel
    {
        ObservableCollection<object> Items { get; }

        void Add(object item);
    }
}
